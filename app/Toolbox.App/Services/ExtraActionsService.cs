using System.ComponentModel.Composition;
using Toolbox.Client.Declarations.Services;

namespace Toolbox.App.Services
{
    /// <summary>
    /// Runs the extra actions that toolbox objects offer (the Menus module's prediction menu imports it and calls none of it yet).
    /// </summary>
    [Export(typeof(IExtraActionsService))]
    public class ExtraActionsService : IExtraActionsService
    {
    }
}
