using System;
using System.Collections.Generic;

namespace RENDALOR.MolGraph.SMILES
{
    /// <summary>
    /// Checks that a text is written as SMILES: atoms and bonds of the SMILES alphabet, closed brackets and branches,
    /// and ring closures that come in pairs.
    /// </summary>
    public class SmilesParser
    {
        private const string Organic = "BCNOPSFIbcnops";

        /// <summary>
        /// Throws a <see cref="FormatException"/> when <paramref name="smiles"/> is not SMILES.
        /// </summary>
        public void Parse(string smiles) => Check(smiles, "-=#$:/\\.", false);

        internal static void Check(string text, string bonds, bool smarts)
        {
            if (string.IsNullOrWhiteSpace(text))
            {
                throw new FormatException("The structure is empty.");
            }

            var branches = 0;
            var rings = new HashSet<string>();
            for (int i = 0; i < text.Length; i++)
            {
                var c = text[i];
                if (c == '[')
                {
                    var end = text.IndexOf(']', i);
                    if (end < 0)
                    {
                        throw new FormatException($"The bracket at {i + 1} is not closed.");
                    }

                    i = end;
                }
                else if (c == '(')
                {
                    branches++;
                }
                else if (c == ')')
                {
                    if (--branches < 0)
                    {
                        throw new FormatException($"The branch closed at {i + 1} was not opened.");
                    }
                }
                else if (char.IsDigit(c) || c == '%')
                {
                    var ring = c == '%' && i + 2 < text.Length ? text.Substring(i, 3) : c.ToString();
                    i += ring.Length - 1;
                    if (!rings.Remove(ring))
                    {
                        rings.Add(ring);
                    }
                }
                else if (c == 'C' && i + 1 < text.Length && text[i + 1] == 'l' || c == 'B' && i + 1 < text.Length && text[i + 1] == 'r')
                {
                    i++;
                }
                else if (Organic.IndexOf(c) < 0 && bonds.IndexOf(c) < 0 && !(smarts && "*~@!&,;aA".IndexOf(c) >= 0))
                {
                    throw new FormatException($"'{c}' at {i + 1} is not part of the SMILES alphabet.");
                }
            }

            if (branches != 0)
            {
                throw new FormatException("A branch is not closed.");
            }

            if (rings.Count != 0)
            {
                throw new FormatException("A ring is not closed.");
            }
        }
    }
}

namespace RENDALOR.MolGraph.Smart
{
    /// <summary>
    /// A substructure written as SMARTS; the constructor throws a <see cref="FormatException"/> when the text is not SMARTS.
    /// </summary>
    public class RSmart
    {
        public RSmart(string smarts)
        {
            SMILES.SmilesParser.Check(smarts, "-=#$:/\\.~@", true);
            Smarts = smarts;
        }

        public string Smarts { get; }
    }
}
