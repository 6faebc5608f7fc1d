using System.Linq;
using CommonServiceLocator;
using Toolbox.Infrastructure.Services;

namespace Toolbox.Modules.Input
{
    /// <summary>
    /// What the program was set up with: the document files it opens and the IUCLID data it reads.
    /// </summary>
    public static class ApplicationArguments
    {
        /// <summary>
        /// The filter of the file dialogs for Toolbox documents.
        /// </summary>
        public const string DOCUMENT_FILE_EXTENSION_FILTER = "Toolbox documents (*.tb4)|*.tb4";

        /// <summary>
        /// True when the IUCLID data (the databases of the session) are there.
        /// </summary>
        public static bool IsIUCLIDExist()
        {
            return ServiceLocator.Current.GetInstance<IToolboxClientService>().Client.Databases.Any();
        }

        /// <summary>
        /// Tells the user where the IUCLID data directory is configured.
        /// </summary>
        public static void OpenConfigurationDialog()
        {
            ServiceLocator.Current.GetInstance<IDialogService>().ShowMessage(
                "Set the IUCLID data directory in the options of the Toolbox server.", "IUCLID");
        }
    }
}
