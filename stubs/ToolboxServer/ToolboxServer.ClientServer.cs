// Stands in for the Toolbox server: the session calls of the server API facade (ClientServer) that search
// the store's chemicals, list its sources and give the identity of a chemical (CAS, names, SMILES, type).
// Chemicals made from a SMILES that the store does not hold are kept for the session.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using RENDALOR.SearchQuery.IUCLID;
using RENDALOR.Toolbox.CS.Declarations.QA;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.Chemical;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.ChemicalSearch;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.GetInfo.Chemical;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.QueryTool;
using RENDALOR.Toolbox.CS.Declarations.Substance;
using Toolbox.General.Chemical;
using Toolbox.General.IUCLID.Id;
using Toolbox.General.Substance.QA;
using Toolbox.Shared.Session.SessionAPIParameters.ChemicalSearch;

namespace ToolboxServer
{
    public partial class ToolboxServer
    {
        private readonly Dictionary<Guid, StoreChemical> _createdChemicals = new Dictionary<Guid, StoreChemical>();
        private readonly Dictionary<Guid, Molecule> _molecules = new Dictionary<Guid, Molecule>();

        #region Chemical Methods

        /// <summary>
        /// The chemical of the store, or one the session made from a SMILES; null if none has the id.
        /// </summary>
        private StoreChemical FindChemical(Guid id)
        {
            return Store.Find(id) ?? (_createdChemicals.TryGetValue(id, out var created) ? created : null);
        }

        private Molecule MoleculeOf(StoreChemical chemical)
        {
            if (!_molecules.TryGetValue(chemical.Id, out var molecule))
            {
                _molecules[chemical.Id] = molecule = Molecule.Parse(chemical.Smiles);
            }

            return molecule;
        }

        /// <summary>
        /// The store's chemical of the structure, else the session's chemical made from the SMILES (made now if new).
        /// </summary>
        private StoreChemical ChemicalOf(Molecule molecule)
        {
            var known = Store.Chemicals.Concat(_createdChemicals.Values).FirstOrDefault(c => SameStructure(MoleculeOf(c), molecule));
            if (known != null)
            {
                return known;
            }

            var created = new StoreChemical
            {
                Id = new Guid(MD5.HashData(Encoding.UTF8.GetBytes(molecule.Smiles))),
                Names = new List<string>(),
                Smiles = molecule.Smiles,
                Data = new Dictionary<string, IReadOnlyList<Newtonsoft.Json.Linq.JToken>>()
            };
            _createdChemicals.Add(created.Id, created);
            return created;
        }

        /// <summary>
        /// Same structure: as many atoms and bonds, and one found in the other.
        /// </summary>
        private static bool SameStructure(Molecule a, Molecule b)
        {
            return a.Atoms.Count == b.Atoms.Count && a.Atoms.Sum(x => x.Bonds.Count) == b.Atoms.Sum(x => x.Bonds.Count) && Holds(a, b);
        }

        /// <summary>
        /// True when <paramref name="query"/> (a SMILES or a SMARTS written as one: elements, aromaticity and bond orders;
        /// hydrogens are not compared) is found in <paramref name="molecule"/>.
        /// </summary>
        private static bool Holds(Molecule molecule, Molecule query)
        {
            return Map(molecule, query, 0, new Molecule.Atom[query.Atoms.Count]);
        }

        private static bool Map(Molecule molecule, Molecule query, int k, Molecule.Atom[] map)
        {
            if (k == query.Atoms.Count)
            {
                return true;
            }

            var queryAtom = query.Atoms[k];
            foreach (var atom in molecule.Atoms.Where(a => a.Element == queryAtom.Element && a.IsAromatic == queryAtom.IsAromatic && !map.Contains(a)))
            {
                bool bondsMatch = queryAtom.Bonds.All(queryBond =>
                {
                    int j = query.Atoms.IndexOf(queryBond.Other(queryAtom));
                    if (j >= k)
                    {
                        return true;
                    }

                    var bond = atom.Bonds.FirstOrDefault(b => b.Other(atom) == map[j]);
                    return bond != null && bond.Order == queryBond.Order && bond.IsAromatic == queryBond.IsAromatic;
                });
                if (!bondsMatch)
                {
                    continue;
                }

                map[k] = atom;
                if (Map(molecule, query, k + 1, map))
                {
                    return true;
                }

                map[k] = null;
            }
            return false;
        }

        private static IReadOnlyList<TaskChem> Chems(IEnumerable<StoreChemical> chemicals) => chemicals.Select(c => new TaskChem(c.Id)).ToList();

        private string FoundMessage(string searched, int count) =>
            count == 0 ? $"{searched}: no chemical found in {Store.Database}." : $"{searched}: {count} chemical(s) found.";

        private static string NoChemical(Guid id) => $"There is no chemical {id}.";

        /// <summary>
        /// The guid of the store's toolbox object of this caption (as the toolbox objects call gives it).
        /// </summary>
        private static Guid GuidOf(string caption) => new Guid(MD5.HashData(Encoding.UTF8.GetBytes(caption)));

        #endregion

        #region Search Methods

        private SearchBySmartsAPIResult Answer(SearchBySmartsAPIParameters parameters)
        {
            Molecule query;
            try
            {
                query = Molecule.Parse(parameters.Smarts);
            }
            catch (FormatException e)
            {
                return Failed(new SearchBySmartsAPIResult { Message = e.Message }, e.Message);
            }

            var found = Store.Chemicals.Where(c => Holds(MoleculeOf(c), query)).ToList();
            return new SearchBySmartsAPIResult { ResultChemicals = Chems(found), Message = FoundMessage($"SMARTS {parameters.Smarts}", found.Count) };
        }

        private SearchBySmilesAPIResult Answer(SearchBySmilesAPIParameters parameters)
        {
            Molecule molecule;
            try
            {
                molecule = Molecule.Parse(parameters.Smiles);
            }
            catch (FormatException e)
            {
                return Failed(new SearchBySmilesAPIResult { Message = e.Message }, e.Message);
            }

            var found = Store.Chemicals.Where(c => SameStructure(MoleculeOf(c), molecule)).ToList();
            return new SearchBySmilesAPIResult { ResultChemicals = Chems(found), Message = FoundMessage($"SMILES {parameters.Smiles}", found.Count) };
        }

        private SearchByCasAPIResult Answer(SearchByCasAPIParameters parameters)
        {
            return new SearchByCasAPIResult { ResultChemicals = Chems(Store.Chemicals.Where(c => c.Cas == parameters.Cas)) };
        }

        private SearchByEcNumberAPIResult Answer(SearchByEcNumberAPIParameters parameters)
        {
            return new SearchByEcNumberAPIResult { ResultChemicals = Chems(Store.Chemicals.Where(c => c.Ec != 0 && c.Ec == parameters.EcNumber)) };
        }

        private SearchByCasSmilesAPIResult Answer(SearchByCasSmilesAPIParameters parameters)
        {
            var molecule = Molecule.Parse(parameters.Smiles);
            return new SearchByCasSmilesAPIResult
            {
                ResultChemicals = Chems(Store.Chemicals.Where(c => c.Cas == parameters.Cas && SameStructure(MoleculeOf(c), molecule)))
            };
        }

        private SearchByNameAPIResult Answer(SearchByNameAPIParameters parameters)
        {
            return new SearchByNameAPIResult
            {
                ResultChemicals = Chems(Store.Chemicals.Where(c => c.Names.Any(n => NameMatches(n, parameters.Name, parameters.Options))))
            };
        }

        #endregion

        #region IUCLID Search Methods

        // by identity in the sources: the store holds no IUCLID data sets, dossiers or compositions
        private IUCLIDSearchResult Answer(IUCLIDSearchCasParameters parameters) => IUCLIDResult(parameters, c => c.Cas == parameters.Cas);

        private IUCLIDSearchResult Answer(IUCLIDSearchECParameters parameters) => IUCLIDResult(parameters, c => c.Ec != 0 && c.Ec == parameters.EC);

        private IUCLIDSearchResult Answer(IUCLIDSearchNamesParameters parameters) =>
            IUCLIDResult(parameters, c => c.Names.Any(n => parameters.Names.Contains(n, StringComparer.OrdinalIgnoreCase)));

        private IUCLIDSearchResult Answer(IUCLIDSearchSmilesParameters parameters)
        {
            var query = Molecule.Parse(parameters.Smiles);
            return IUCLIDResult(parameters, c => parameters.IsSubfragmentSearch ? Holds(MoleculeOf(c), query) : SameStructure(MoleculeOf(c), query));
        }

        private IUCLIDSearchResult Answer(IUCLIDSearchSubstanceTypeParameters parameters)
        {
            return IUCLIDResult(parameters, c => parameters.Type == SearchSubstanceType.Any
                || parameters.Type == (MoleculeOf(c).Components == 1 ? SearchSubstanceType.Mono : SearchSubstanceType.Multi));
        }

        /// <summary>
        /// Searches on IUCLID data, entities and concentrations always fail in this stub, whereas
        /// the Toolbox server searches these in its IUCLID sources.
        /// </summary>
        private IUCLIDSearchResult Answer(IUCLIDSearchParametersData parameters) => NoIUCLIDData();

        private IUCLIDSearchResult Answer(IUCLIDSearchEntityParameters parameters) => NoIUCLIDData();

        private IUCLIDSearchResult Answer(IUCLIDSearchTypicalConcentrationParameters parameters) => NoIUCLIDData();

        private IUCLIDSearchResult Answer(IUCLIDSearchConcentrationRangeParameters parameters) => NoIUCLIDData();

        private IUCLIDSearchResult NoIUCLIDData() =>
            Failed(new IUCLIDSearchResult(), $"{Store.Database} holds no IUCLID data sets, dossiers or compositions to search.");

        /// <summary>
        /// The chemicals of the sources named by the search (all when it names none) that match.
        /// </summary>
        private IUCLIDSearchResult IUCLIDResult(IUCLIDSearchParametersData parameters, Func<StoreChemical, bool> matches)
        {
            var chemicals = SourcesChemicals(parameters.Parameters?.Sources, out string unknown);
            if (unknown != null)
            {
                return Failed(new IUCLIDSearchResult(), $"There is no source {unknown}.");
            }

            return new IUCLIDSearchResult
            {
                ResultChemicals = chemicals.Where(matches).Select(c => new IUCLIDTaskChem(c.Id, Enumerable.Empty<IUCLIDIdRawToolboxId>())).ToList()
            };
        }

        #endregion

        #region Source Methods

        /// <summary>
        /// The chemicals of a source: the database holds all the store's chemicals, the inventory and the metabolite
        /// database those the store lists for them.
        /// </summary>
        private NonSessionSourceSubstancesIdsResult Answer(NonSessionSourceSubstancesIdsParameters parameters)
        {
            var chemicals = SourceChemicals(parameters.SourceName);
            if (chemicals == null)
            {
                return Failed(new NonSessionSourceSubstancesIdsResult(), $"There is no source {parameters.SourceName}.");
            }

            return new NonSessionSourceSubstancesIdsResult { ChemicalIds = Chems(chemicals) };
        }

        /// <summary>
        /// The chemicals of the source of this name, whatever its type; null when the store has no such source.
        /// </summary>
        private IReadOnlyList<StoreChemical> SourceChemicals(string sourceName) =>
            new[] { SubstanceSourceType.Database, SubstanceSourceType.Inventory, SubstanceSourceType.MetaboliteDatabase }
                .Select(type => SourceChemicals(sourceName, type)).FirstOrDefault(chemicals => chemicals != null);

        /// <summary>
        /// The chemicals of the sources named (the whole store when none is named); <paramref name="unknown"/> is the
        /// first name the store has no source of.
        /// </summary>
        private IEnumerable<StoreChemical> SourcesChemicals(IEnumerable<string> sourceNames, out string unknown)
        {
            unknown = sourceNames?.FirstOrDefault(s => SourceChemicals(s) == null);
            if (sourceNames == null || !sourceNames.Any())
            {
                return Store.Chemicals;
            }

            return Store.Chemicals.Where(c => sourceNames.Any(s => SourceChemicals(s)?.Contains(c) == true));
        }

        #endregion

        #region Identity Methods

        private CreateChemicalAPIResult Answer(CreateChemicalAPIParameters parameters)
        {
            try
            {
                return new CreateChemicalAPIResult { Chem = new TaskChem(ChemicalOf(Molecule.Parse(parameters.Smiles)).Id) };
            }
            catch (FormatException e)
            {
                return Failed(new CreateChemicalAPIResult { Problem = e.Message }, e.Message);
            }
        }

        private GetCasAPIResult Answer(GetCasAPIParameters parameters)
        {
            var chemical = FindChemical(parameters.Chemical.Id);
            if (chemical == null)
            {
                return Failed(new GetCasAPIResult(), NoChemical(parameters.Chemical.Id));
            }

            if (chemical.Cas == 0)
            {
                return Failed(new GetCasAPIResult(), $"The chemical {chemical.Smiles} has no CAS number.");
            }

            return new GetCasAPIResult { Cas = chemical.Cas };
        }

        private GetChemicalNamesAPIResult Answer(GetChemicalNamesAPIParameters parameters)
        {
            var chemical = FindChemical(parameters.Chemical.Id);
            if (chemical == null)
            {
                return Failed(new GetChemicalNamesAPIResult(), NoChemical(parameters.Chemical.Id));
            }

            return new GetChemicalNamesAPIResult { ChemNames = chemical.Names.ToList() };
        }

        /// <summary>
        /// The store's chemicals come with their CAS number and structure paired; one made from a SMILES has no CAS number.
        /// </summary>
        private GetCasSmilesRelationAPIResult Answer(GetCasSmilesRelationAPIParameters parameters)
        {
            var chemical = FindChemical(parameters.Chemical.Id);
            if (chemical == null)
            {
                return Failed(new GetCasSmilesRelationAPIResult(), NoChemical(parameters.Chemical.Id));
            }

            return new GetCasSmilesRelationAPIResult { Relation = chemical.Cas != 0 ? RelationQuality.High : RelationQuality.None };
        }

        private GetSubstanceTypeApiResult Answer(GetSubstanceTypeApiParameters parameters)
        {
            var chemical = FindChemical(parameters.Chemical.Id);
            if (chemical == null)
            {
                return Failed(new GetSubstanceTypeApiResult(), NoChemical(parameters.Chemical.Id));
            }

            var type = MoleculeOf(chemical).Components == 1 ? SubstanceType.MonoConstituent : SubstanceType.MultiConstituent;
            return new GetSubstanceTypeApiResult { SubstanceType = type };
        }

        #endregion
    }
}
