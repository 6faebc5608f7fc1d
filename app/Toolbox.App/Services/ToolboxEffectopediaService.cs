/*
 * Looks up the pathways the client links to the row's producer: none gives a message, a single one
 * opens at once, and several go through a selection dialog before the chosen pathway's URL is
 * opened through the shell.
 */
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.Linq;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.AOP;
using Toolbox.Client.Declarations;
using Toolbox.Infrastructure.Generic;
using Toolbox.Infrastructure.Services;

namespace Toolbox.App.Services
{
    /// <summary>
    /// Opens in the system browser the page of the adverse outcome pathway that leads to a row (the user chooses when several do).
    /// </summary>
    [Export(typeof(IToolboxEffectopediaService))]
    public class ToolboxEffectopediaService : IToolboxEffectopediaService
    {
        [Import]
        public IToolboxClientService ClientService { get; set; }

        [Import]
        public IDialogService DialogService { get; set; }

        public void Activate(IResultProducer producer)
        {
            var aops = ClientService.Client.GetEndpointAOPs(producer);
            if (aops.Count == 0)
            {
                DialogService.ShowMessage($"No adverse outcome pathway of the session leads to {producer.Caption}.", "Effectopedia");
                return;
            }

            object chosen = aops.First();
            // Cancelling the dialog stops here; with one pathway no dialog is shown and the first
            // is used.
            if (aops.Count > 1 && !DialogService.SelectOne("Effectopedia", SingleSelectionType.List, aops, ref chosen))
            {
                return;
            }

            // The pattern check also skips a null choice or one that is not an AOPInfo.
            if (chosen is AOPInfo aop)
            {
                Process.Start(new ProcessStartInfo(aop.Url) { UseShellExecute = true });
            }
        }
    }
}
