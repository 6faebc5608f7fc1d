namespace RENDALOR.Toolbox.CS.Declarations.Session
{
    /// <summary>
    /// General options of the session.
    /// </summary>
    public class GeneralOptions
    {
        public ListFormattingOptions ListFormattingOptions { get; set; } = new ListFormattingOptions();
    }
}
