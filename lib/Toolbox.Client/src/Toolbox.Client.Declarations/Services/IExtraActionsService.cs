using Toolbox.Client.Declarations.ExtraActions;
using Toolbox.General.ExtraAction;

namespace Toolbox.Client.Declarations.Services
{
    /// <summary>
    /// Runs the extra actions that toolbox objects offer; the shell provides it.
    /// </summary>
    public interface IExtraActionsService
    {
        void ExecuteExtraAction(ExtraActionInfo action, ExtraActionsClientArgs args);
    }
}
