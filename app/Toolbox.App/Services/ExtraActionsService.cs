using System.ComponentModel.Composition;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.ExtraActions;
using RENDALOR.Toolbox.CS.Declarations.Target;
using Toolbox.Client.Declarations.ExtraActions;
using Toolbox.Client.Declarations.Services;
using Toolbox.General.ExtraAction;
using Toolbox.Infrastructure.Services;

namespace Toolbox.App.Services
{
    /// <summary>
    /// Runs the extra actions that toolbox objects offer, as session calls on the chemical and row of the state; a failed action is told to the user.
    /// </summary>
    [Export(typeof(IExtraActionsService))]
    public class ExtraActionsService : IExtraActionsService
    {
        [Import]
        public IToolboxClientService ClientService { get; set; }

        [Import]
        public IDialogService DialogService { get; set; }

        public async void ExecuteExtraAction(ExtraActionInfo action, ExtraActionsClientArgs args)
        {
            var state = args.State;
            var chemical = state.Chemical == null ? null : new ChemicalId(state.Document?.Id ?? -1, state.List?.Id ?? -1, state.Chemical.Id);
            var result = await ClientService.Client.ExecuteSessionActionAsync<ExecuteExtraActionParameters, ExecuteExtraActionResult>(
                action.Caption, state.Document, state.List, new ExecuteExtraActionParameters(args.Producer?.Id, chemical, action, 0, null), true);
            if (!result.Success)
            {
                DialogService.ShowMessage(result.ErrorMessage, action.Caption);
            }
        }
    }
}
