namespace Toolbox.Client.Declarations
{
    /// <summary>
    /// A chemical list holding a gap filling state
    /// </summary>
    public interface IGapFillingStateList : IChemicalList
    {
    }
}
