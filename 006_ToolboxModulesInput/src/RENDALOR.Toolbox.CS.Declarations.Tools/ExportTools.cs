using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using RENDALOR.Tools.IDNumbers;
using Toolbox.General.Substance;

namespace RENDALOR.Toolbox.CS.Declarations.Tools
{
    /// <summary>
    /// Writes chemicals to files.
    /// </summary>
    public static class ExportTools
    {
        /// <summary>
        /// Writes a SMILES file: one chemical a line, its SMILES, CAS number and names separated by <paramref name="listSeparator"/>;
        /// chemicals not in <paramref name="existing"/> are left out; <paramref name="processed"/> counts the chemicals written.
        /// </summary>
        public static void ExportSmi(Stream stream, IEnumerable<SubstanceInfo> substances, HashSet<Guid> existing, bool casAddDashes,
            string listSeparator, CancellationToken token, ref int processed, Action<int> reportProgress)
        {
            using var writer = new StreamWriter(stream, leaveOpen: true);
            foreach (var substance in substances)
            {
                if (token.IsCancellationRequested)
                {
                    break;
                }

                if (substance == null || !existing.Contains(substance.UniqueId))
                {
                    continue;
                }

                var cas = (long)substance.Cas == 0 ? "" : CasNumber.ToCasString((long)substance.Cas, casAddDashes);
                writer.WriteLine(string.Join(listSeparator, substance.Smiles, cas, string.Join("; ", substance.AllNames)));
                reportProgress?.Invoke(++processed);
            }
        }
    }
}
