namespace RENDALOR.Toolbox.CS.Declarations.Substance
{
    /// <summary>
    /// Reference to a chemical of a list.
    /// </summary>
    public class ChemicalRef
    {
    }
}
