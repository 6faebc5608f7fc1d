using Toolbox.Client.Declarations;

namespace RENDALOR.Toolbox.CS.Wizard
{
    /// <summary>
    /// The program's services a Toolbox wizard works with.
    /// </summary>
    public class WizardImports
    {
        public WizardImports(IToolboxClient client)
        {
            Client = client;
        }

        public IToolboxClient Client { get; }
    }
}
