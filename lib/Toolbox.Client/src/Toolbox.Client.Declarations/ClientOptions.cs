using RENDALOR.Toolbox.CS.Declarations.Session;
using Toolbox.General;

namespace Toolbox.Client.Declarations
{
    /// <summary>
    /// The options of the client: how values are written and the general options
    /// </summary>
    public class ClientOptions
    {
        public ToolboxFormatOptions FormatOptions { get; set; } = new ToolboxFormatOptions();

        public GeneralOptions GeneralOptions { get; set; } = new GeneralOptions();
    }
}
