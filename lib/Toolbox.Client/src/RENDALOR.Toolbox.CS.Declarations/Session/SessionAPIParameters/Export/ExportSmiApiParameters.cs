using System.Collections.Generic;
using RENDALOR.Toolbox.CS.Declarations.Substance;

namespace RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.Export
{
    /// <summary>
    /// Writes chemicals to a SMILES file (.smi).
    /// </summary>
    public class ExportSmiApiParameters : SessionBasicParameters
    {
        public ExportSmiApiParameters(IEnumerable<TaskChem> chemicals)
        {
            Chemicals = chemicals;
        }

        public IEnumerable<TaskChem> Chemicals { get; }
    }

    /// <summary>
    /// Answer to <see cref="ExportSmiApiParameters"/>.
    /// </summary>
    public class ExportSmiApiResult : SessionBasicResult
    {
        /// <summary>
        /// Gets or sets the number of chemicals left out because the user may not see them.
        /// </summary>
        public int RestrictedChemicals { get; set; }

        /// <summary>
        /// Gets or sets the content of the file.
        /// </summary>
        public byte[] Bytes { get; set; }
    }
}
