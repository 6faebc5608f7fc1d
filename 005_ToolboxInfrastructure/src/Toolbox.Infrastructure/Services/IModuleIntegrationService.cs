/*
 * Gives modules the ribbon and the left side panel, and shows a ribbon tab type's pane items in a
 * separate dialog with an out result.
 */
using Toolbox.Infrastructure.Ribbon;
using Toolbox.Infrastructure.SidePanel;

namespace Toolbox.Infrastructure.Services
{
    public interface IModuleIntegrationService
    {
        IRibbon Ribbon
        {
            get;
        }

        ISidePanel LeftPanel
        {
            get;
        }

        void DisplayPaneItemsInSeparateDialog(RibbonTabType rtype, string dialogTitle, out bool dialogResult);

    }
}
