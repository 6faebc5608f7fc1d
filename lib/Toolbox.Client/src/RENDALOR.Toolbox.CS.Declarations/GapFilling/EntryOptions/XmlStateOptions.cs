namespace RENDALOR.Toolbox.CS.Declarations.GapFilling.EntryOptions
{
    /// <summary>
    /// The entry options of a state as they are written and read back (the form a state is made anew from).
    /// </summary>
    public class XmlStateOptions : LoadStateOptions
    {
    }
}
