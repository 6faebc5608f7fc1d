namespace Toolbox.Client.Declarations.GapFilling
{
    /// <summary>
    /// The gap filling session of a gap filling state list
    /// </summary>
    public interface IGapFillingSession
    {
    }
}
