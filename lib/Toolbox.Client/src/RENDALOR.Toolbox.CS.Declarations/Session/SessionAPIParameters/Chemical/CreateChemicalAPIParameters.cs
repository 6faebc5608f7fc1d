using RENDALOR.Toolbox.CS.Declarations.Substance;

namespace RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.Chemical
{
    /// <summary>
    /// Makes the chemical of a structure given by a SMILES, known to the server or not.
    /// </summary>
    public class CreateChemicalAPIParameters : SessionBasicParameters
    {
        public CreateChemicalAPIParameters(string smiles)
        {
            Smiles = smiles;
        }

        public string Smiles { get; }
    }

    /// <summary>
    /// Answer to <see cref="CreateChemicalAPIParameters"/>.
    /// </summary>
    public class CreateChemicalAPIResult : SessionBasicResult
    {
        /// <summary>
        /// Gets or sets the chemical, or null when the SMILES cannot be read.
        /// </summary>
        public TaskChem Chem { get; set; }

        /// <summary>
        /// Gets or sets what is wrong with the SMILES, or null.
        /// </summary>
        public string Problem { get; set; }
    }
}
