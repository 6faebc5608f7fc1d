namespace Toolbox.Client.Declarations
{
    /// <summary>
    /// Event arguments that name a gap filling list.
    /// </summary>
    public interface IChemicalListArgs
    {
        IGapFillingStateList StateList { get; }
    }
}
