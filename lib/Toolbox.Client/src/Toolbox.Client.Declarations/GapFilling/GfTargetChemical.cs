using RENDALOR.Toolbox.CS.Declarations.Substance;

namespace Toolbox.Client.Declarations.GapFilling
{
    /// <summary>
    /// The target chemical of a gap filling and its SMILES.
    /// </summary>
    public class GfTargetChemical
    {
        public GfTargetChemical(ChemicalRef chemRef, string rSmiles)
        {
            ChemRef = chemRef;
            RSmiles = rSmiles;
        }

        public ChemicalRef ChemRef { get; }

        public string RSmiles { get; }
    }
}
