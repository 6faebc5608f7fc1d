// Stands in for the Toolbox server's chemistry: a small SMILES reader (organic subset and bracket atoms, branches,
// ring closures, aromatic atoms, dot-separated components) and what the stand-in works out from a structure:
// molecular weight, a fragment estimate of log Kow, and the functional groups its profilers and simulators use.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace ToolboxServer
{
    /// <summary>
    /// A structure read from a SMILES: its atoms (with their hydrogens) and bonds, and where each stands in the text.
    /// </summary>
    public class Molecule
    {
        private static readonly Dictionary<string, int[]> Valences = new Dictionary<string, int[]>
        {
            ["B"] = new[] { 3 }, ["C"] = new[] { 4 }, ["N"] = new[] { 3, 5 }, ["O"] = new[] { 2 }, ["P"] = new[] { 3, 5 },
            ["S"] = new[] { 2, 4, 6 }, ["F"] = new[] { 1 }, ["Cl"] = new[] { 1 }, ["Br"] = new[] { 1 }, ["I"] = new[] { 1 }
        };

        private static readonly Dictionary<string, double> Masses = new Dictionary<string, double>
        {
            ["H"] = 1.008, ["B"] = 10.81, ["C"] = 12.011, ["N"] = 14.007, ["O"] = 15.999, ["F"] = 18.998, ["P"] = 30.974,
            ["S"] = 32.06, ["Cl"] = 35.45, ["Br"] = 79.904, ["I"] = 126.904, ["Na"] = 22.990, ["K"] = 39.098
        };

        private Molecule(string smiles)
        {
            Smiles = smiles;
        }

        public string Smiles { get; }

        public List<Atom> Atoms { get; } = new List<Atom>();

        /// <summary>
        /// Gets the number of dot-separated parts (1 for a mono-constituent structure).
        /// </summary>
        public int Components { get; private set; } = 1;

        #region Reading Methods

        /// <summary>
        /// Reads a SMILES; a text that is not one gives a <see cref="FormatException"/> saying what is wrong.
        /// </summary>
        public static Molecule Parse(string smiles)
        {
            if (string.IsNullOrWhiteSpace(smiles))
            {
                throw new FormatException("The SMILES is empty.");
            }

            var molecule = new Molecule(smiles);
            var branches = new Stack<Atom>();
            var rings = new Dictionary<int, (Atom atom, int order)>();
            Atom previous = null;
            int order = 0, bondPosition = -1;
            for (int i = 0; i < smiles.Length;)
            {
                char c = smiles[i];
                if (c == '(' || c == ')')
                {
                    if (previous == null || (c == ')' && branches.Count == 0))
                    {
                        throw Error(smiles, i, "a branch that does not follow an atom");
                    }

                    previous = c == '(' ? Push(branches, previous) : branches.Pop();
                    i++;
                }
                else if ("-=#:/\\".IndexOf(c) >= 0)
                {
                    order = c == '=' ? 2 : c == '#' ? 3 : c == ':' ? -1 : 1;
                    bondPosition = i++;
                }
                else if (c == '.')
                {
                    previous = null;
                    molecule.Components++;
                    i++;
                }
                else if (char.IsDigit(c) || c == '%')
                {
                    if (previous == null)
                    {
                        throw Error(smiles, i, "a ring bond that does not follow an atom");
                    }

                    int length = c == '%' ? 3 : 1;
                    if (i + length > smiles.Length || !int.TryParse(smiles.AsSpan(i + (c == '%' ? 1 : 0), c == '%' ? 2 : 1), out int ring))
                    {
                        throw Error(smiles, i, "a wrong ring number");
                    }

                    if (rings.Remove(ring, out var opening))
                    {
                        AddBond(opening.atom, previous, order != 0 ? order : opening.order, -1);
                    }
                    else
                    {
                        rings.Add(ring, (previous, order));
                    }

                    order = 0;
                    bondPosition = -1;
                    i += length;
                }
                else
                {
                    var atom = ReadAtom(smiles, ref i);
                    molecule.Atoms.Add(atom);
                    if (previous != null)
                    {
                        AddBond(previous, atom, order, bondPosition >= 0 ? bondPosition : atom.Position);
                    }

                    previous = atom;
                    order = 0;
                    bondPosition = -1;
                }
            }

            if (molecule.Atoms.Count == 0)
            {
                throw new FormatException($"The SMILES {smiles} has no atom.");
            }

            if (branches.Count > 0 || rings.Count > 0)
            {
                throw new FormatException($"The SMILES {smiles} has a branch or a ring that is not closed.");
            }

            foreach (var atom in molecule.Atoms.Where(a => a.Hydrogens < 0))
            {
                atom.Hydrogens = ImplicitHydrogens(atom);
            }

            return molecule;
        }

        private static Atom Push(Stack<Atom> branches, Atom atom)
        {
            branches.Push(atom);
            return atom;
        }

        private static Atom ReadAtom(string smiles, ref int i)
        {
            int start = i;
            if (smiles[i] == '[')
            {
                int end = smiles.IndexOf(']', i);
                if (end < 0)
                {
                    throw Error(smiles, i, "a bracket atom that is not closed");
                }

                var inside = smiles.Substring(i + 1, end - i - 1).TrimStart("0123456789".ToCharArray());
                int symbolLength = inside.Length > 1 && char.IsLower(inside[1]) && Masses.ContainsKey(inside.Substring(0, 2)) ? 2 : 1;
                var symbol = inside.Length == 0 ? string.Empty : inside.Substring(0, symbolLength);
                var element = Element(symbol);
                if (element == null)
                {
                    throw Error(smiles, i, $"an unknown element '{symbol}'");
                }

                int h = inside.IndexOf('H', symbolLength);
                int hydrogens = h < 0 ? 0 : h + 1 < inside.Length && char.IsDigit(inside[h + 1]) ? inside[h + 1] - '0' : 1;
                i = end + 1;
                return new Atom(element, char.IsLower(symbol[0]), hydrogens, start, EndOfAtom(smiles, i));
            }

            var twoLetters = i + 1 < smiles.Length ? smiles.Substring(i, 2) : null;
            var organic = twoLetters == "Cl" || twoLetters == "Br" ? twoLetters : smiles.Substring(i, 1);
            if (!Valences.ContainsKey(organic) && !"bcnops".Contains(organic))
            {
                throw Error(smiles, i, $"'{organic}'");
            }

            i += organic.Length;
            return new Atom(Element(organic), char.IsLower(organic[0]), -1, start, EndOfAtom(smiles, i));
        }

        /// <summary>
        /// Where the text of an atom ends: after its symbol and its ring bond numbers.
        /// </summary>
        private static int EndOfAtom(string smiles, int i)
        {
            while (i < smiles.Length && (char.IsDigit(smiles[i]) || smiles[i] == '%'))
            {
                i += smiles[i] == '%' ? 3 : 1;
            }

            return Math.Min(i, smiles.Length);
        }

        private static string Element(string symbol)
        {
            if (symbol.Length == 0)
            {
                return null;
            }

            var element = char.ToUpperInvariant(symbol[0]) + symbol.Substring(1);
            return Masses.ContainsKey(element) ? element : null;
        }

        private static void AddBond(Atom a, Atom b, int order, int position)
        {
            bool aromatic = order == -1 || (order == 0 && a.IsAromatic && b.IsAromatic);
            var bond = new Bond(a, b, aromatic ? 1 : Math.Max(order, 1), aromatic, position);
            a.Bonds.Add(bond);
            b.Bonds.Add(bond);
        }

        /// <summary>
        /// The hydrogens of an atom of the organic subset: its lowest usual valence that its bonds leave room in
        /// (an aromatic atom uses one more for its ring).
        /// </summary>
        private static int ImplicitHydrogens(Atom atom)
        {
            int used = atom.Bonds.Sum(b => b.Order) + (atom.IsAromatic ? 1 : 0);
            int valence = Valences[atom.Element].FirstOrDefault(v => v >= used);
            return Math.Max(0, valence - used);
        }

        private static FormatException Error(string smiles, int position, string what)
        {
            return new FormatException($"The SMILES {smiles} has {what} at position {position + 1}.");
        }

        #endregion

        #region Calculated Properties and Methods

        /// <summary>
        /// Gets the molecular weight (g/mol).
        /// </summary>
        public double MolecularWeight => Atoms.Sum(a => Masses[a.Element] + a.Hydrogens * Masses["H"]);

        /// <summary>
        /// Gets the elements of the structure (hydrogen left out).
        /// </summary>
        public IEnumerable<string> Elements => Atoms.Select(a => a.Element).Distinct();

        /// <summary>
        /// log Kow as a sum of fragment values in the manner of KOWWIN (aliphatic carbons by their hydrogens,
        /// aromatic carbons, hydroxyl and carbonyl groups, plus a constant); structures of other atoms than C and O
        /// give a <see cref="NotSupportedException"/>.
        /// </summary>
        public double LogKow()
        {
            var other = Elements.FirstOrDefault(e => e != "C" && e != "O");
            if (other != null)
            {
                throw new NotSupportedException($"There is no log Kow fragment value for {other} ({Smiles}).");
            }

            double sum = 0.229;
            foreach (var atom in Atoms)
            {
                if (atom.Element == "C")
                {
                    sum += atom.IsAromatic ? 0.2940 : IsCarbonyl(atom) ? CarbonylFragment(atom) : new[] { 0.2676, 0.3614, 0.4911, 0.5473, 0.5473 }[atom.Hydrogens];
                }
                else if (atom.Hydrogens == 1)
                {
                    sum += atom.Neighbours.First().IsAromatic ? -0.4802 : IsCarbonyl(atom.Neighbours.First()) ? 0 : -1.4086;
                }
                else if (atom.Bonds.All(b => b.Order == 1))
                {
                    sum += atom.Neighbours.Any(n => n.IsAromatic) ? throw new NotSupportedException($"There is no log Kow fragment value for an aromatic ether ({Smiles}).") : -1.2566;
                }
            }
            return Math.Round(sum, 2);
        }

        private static double CarbonylFragment(Atom carbon)
        {
            if (HasHydroxyl(carbon))
            {
                return -0.6895;
            }

            return carbon.Hydrogens > 0 ? -0.9422 : -1.5586;
        }

        /// <summary>
        /// The functional groups found: Carboxylic acid, Aldehyde, Ketone, Alcohol, Phenol, Aryl.
        /// </summary>
        public IReadOnlyList<string> FunctionalGroups()
        {
            var groups = new List<string>();
            var carbonyls = Atoms.Where(a => a.Element == "C" && IsCarbonyl(a)).ToList();
            if (carbonyls.Any(HasHydroxyl))
            {
                groups.Add("Carboxylic acid");
            }

            if (carbonyls.Any(c => !HasHydroxyl(c) && c.Hydrogens > 0))
            {
                groups.Add("Aldehyde");
            }

            if (carbonyls.Any(c => !HasHydroxyl(c) && c.Neighbours.Count(n => n.Element == "C") == 2))
            {
                groups.Add("Ketone");
            }

            var hydroxyls = Atoms.Where(IsHydroxyl).Select(o => o.Neighbours.First()).ToList();
            if (hydroxyls.Any(c => !c.IsAromatic && !IsCarbonyl(c)))
            {
                groups.Add("Alcohol");
            }

            if (hydroxyls.Any(c => c.IsAromatic))
            {
                groups.Add("Phenol");
            }

            if (Atoms.Any(a => a.IsAromatic))
            {
                groups.Add("Aryl");
            }

            return groups;
        }

        /// <summary>
        /// The SMILES of the aldehydes and ketones of the structure's primary and secondary alcohols: the C-O bond made double.
        /// </summary>
        public IEnumerable<string> AlcoholOxidations()
        {
            foreach (var oxygen in Atoms.Where(IsHydroxyl))
            {
                var bond = oxygen.Bonds[0];
                var carbon = bond.Other(oxygen);
                if (carbon.IsAromatic || IsCarbonyl(carbon) || carbon.Hydrogens == 0 || bond.Position < 0)
                {
                    continue;
                }

                yield return Smiles[bond.Position] == '-'
                    ? Smiles.Remove(bond.Position, 1).Insert(bond.Position, "=")
                    : Smiles.Insert(bond.Position, "=");
            }
        }

        /// <summary>
        /// The SMILES of the carboxylic acids of the structure's aldehydes: a hydroxyl added on the carbonyl carbon.
        /// </summary>
        public IEnumerable<string> AldehydeOxidations()
        {
            foreach (var carbon in Atoms.Where(a => a.Element == "C" && IsCarbonyl(a) && a.Hydrogens > 0 && !HasHydroxyl(a)))
            {
                yield return Smiles.Insert(carbon.End, "(O)");
            }
        }

        private static bool IsCarbonyl(Atom carbon) =>
            !carbon.IsAromatic && carbon.Bonds.Any(b => b.Order == 2 && b.Other(carbon).Element == "O");

        private static bool IsHydroxyl(Atom atom) =>
            atom.Element == "O" && atom.Hydrogens == 1 && atom.Bonds.Count == 1 && atom.Bonds[0].Order == 1 && atom.Bonds[0].Other(atom).Element == "C";

        private static bool HasHydroxyl(Atom carbon) => carbon.Neighbours.Any(IsHydroxyl);

        #endregion

        public override string ToString() => Smiles;

        /// <summary>
        /// An atom: element, aromatic or not, hydrogens, and where its text starts and ends in the SMILES.
        /// </summary>
        public class Atom
        {
            public Atom(string element, bool isAromatic, int hydrogens, int position, int end)
            {
                Element = element;
                IsAromatic = isAromatic;
                Hydrogens = hydrogens;
                Position = position;
                End = end;
            }

            public string Element { get; }

            public bool IsAromatic { get; }

            public int Hydrogens { get; set; }

            public int Position { get; }

            public int End { get; }

            public List<Bond> Bonds { get; } = new List<Bond>();

            public IEnumerable<Atom> Neighbours => Bonds.Select(b => b.Other(this));

            public override string ToString() => Element + "H" + Hydrogens.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// A bond: its order (1 for aromatic) and where it is written in the SMILES (-1 for a ring bond).
        /// </summary>
        public class Bond
        {
            public Bond(Atom a, Atom b, int order, bool isAromatic, int position)
            {
                A = a;
                B = b;
                Order = order;
                IsAromatic = isAromatic;
                Position = position;
            }

            public Atom A { get; }

            public Atom B { get; }

            public int Order { get; }

            public bool IsAromatic { get; }

            public int Position { get; }

            public Atom Other(Atom atom) => atom == A ? B : A;
        }
    }
}
