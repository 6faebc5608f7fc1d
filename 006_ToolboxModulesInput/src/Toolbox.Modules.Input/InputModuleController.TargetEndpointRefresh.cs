/*
 * Runs an endpoint selection step for the controller and, only when that awaited step returns
 * true, reapplies the color mode for the active list.
 */
using System.Threading.Tasks;

using Toolbox.Infrastructure;
using Toolbox.Infrastructure.MenuContexts;
using Toolbox.Infrastructure.Views;

namespace Toolbox.Modules.Input
{

    public partial class InputModuleController : ICurrentUIStateService, IInputModuleController,
        IMenuItemsProvider<DM_DepictionCellContext>
    {

        private async Task SelectTargetEndpointAndRefreshAsync(object arg)
        {
            // A false result ends the method without touching the color mode.
            if (await SelectTargetEndpointAsync(arg, CompositionContainer))
            {
                SetColorModeForActiveList();
            }
        }


    }
}
