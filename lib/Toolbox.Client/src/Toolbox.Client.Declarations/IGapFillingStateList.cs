namespace Toolbox.Client.Declarations
{
    /// <summary>
    /// A chemical list holding a gap filling state
    /// </summary>
    public interface IGapFillingStateList : IChemicalList
    {
        RENDALOR.Toolbox.CS.Declarations.GapFilling.GapFillingStateInformation StateInformation { get; }
    }
}
