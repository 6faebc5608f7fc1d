using Toolbox.General;

namespace RENDALOR.Toolbox.CS.Declarations.Session
{
    /// <summary>
    /// The options of the client: how values are written, and the options the session is given.
    /// </summary>
    public class ClientOptions
    {
        public ToolboxFormatOptions FormatOptions { get; set; } = new ToolboxFormatOptions();

        public GeneralOptions GeneralOptions { get; set; } = new GeneralOptions();

        public ProfilingOptions ProfilingOptions { get; set; } = new ProfilingOptions();
    }
}
