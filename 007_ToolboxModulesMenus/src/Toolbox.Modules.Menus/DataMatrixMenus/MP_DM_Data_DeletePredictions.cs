/*
 * Adds a "delete prediction" entry to the context menu of a data-matrix cell. When run, the
 * command reads the predictions under the selected cell and asks the server session for a display
 * text for each one. It shows these texts in a multi-select check dialog and sends only the
 * confirmed selection to the client's delete call. The lists are then updated locally from the IDs
 * the server reports as deleted. `Context` is read only inside the command delegates, so it must
 * be assigned before the item is executed or its enabled state is queried.
 */
using RENDALOR.Toolbox.CS.Declarations.Results;
using System.ComponentModel.Composition;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using RENDALOR.Localization;
using System;
using Prism.Commands;
using Prism.Events;
using Toolbox.Infrastructure;
using Toolbox.Infrastructure.Services;
using Toolbox.Infrastructure.MenuContexts;
using Toolbox.Infrastructure.Generic;
using Toolbox.Infrastructure.Tools;
using Toolbox.Infrastructure.Events;
using Toolbox.Infrastructure.Views;
using Toolbox.Client.Declarations.Services;
using Toolbox.Client.Declarations;
using Toolbox.Client.Declarations.Interfaces;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.GetInfo;
using System.Linq;

namespace Toolbox.Modules.Menus.DataMatrixMenus
{
    /// <summary>
    /// NonShared gives every import its own instance, so the `Context` assigned to one menu is
    /// never seen by another.
    /// </summary>
    [Export(typeof(IMenuItemsProvider<DM_DataCellContext>))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class MP_DM_Data_DeletePredictions : IMenuItemsProvider<DM_DataCellContext>
    {
        public DM_DataCellContext Context { get; set; }

        [Import] public IDocumentTree DocumentTree { get; set; }
        [Import] public IDialogService DialogService { get; set; }
        [Import] public IToolboxClientService ClientService { get; set; }

        public int Order
        {
            get
            {
                // The Explain provider in the same folder returns 1, so this value only places the
                // item relative to that one.
                return 2;
            }
        }

        public IEnumerable<object> MenuItems
        {
            get
            {
                var retVal = new List<object>();

                var menuItem = new MenuItem();
                menuItem.Header = Properties.Lang.ResourceManager.Translate("MenuItem.DeletePrediction");
                menuItem.Command = new RENDALOR.UI.WPF.Tools.Commands.ActionCommand(
                    execute: async () =>
                                        {
                                            // Predictions are read again when the command runs
                                            // rather than when the menu is built, so they match
                                            // the selection at click time.
                                            var predictions = DataMatrixTools.GetPredictionsFromSelectedCell(Context);
                                            var predictionTexts = (await GetPredictionTexts(predictions)).ToList();

                                            // The dialog replaces this list through `ref`; the
                                            // null-coalescing guard below still yields an empty
                                            // loop if null comes back.
                                            IEnumerable<object> outList = new List<object>();

                                            bool result = DialogService.SelectMany(
                                                        dialogTitle: Properties.Lang.ResourceManager.Translate("DeletePredictionsSelect"),
                                                        selectorType: "MultiSelection_Check",
                                                        items: predictionTexts,
                                                        selectedItems: ref outList,
                                                        options: null);

                                            var predsToDelete = new List<ToolboxDataPointResult>();

                                            // Only `PredictionText` objects are offered to the
                                            // dialog, so each selected item is cast back to reach
                                            // its underlying result.
                                            foreach (PredictionText p in outList ?? new List<object>())
                                                predsToDelete.Add(p.DataPointResult);

                                            // A confirmed dialog with nothing ticked, or a
                                            // cancelled dialog, makes no server call.
                                            if (result && predsToDelete.Count > 0)
                                            {
                                                var deletedPreds = await Context.Document.OwnerClient.DeletePredictionAsync(Context.Chemical, null, predsToDelete);

                                                // The IDs come from the server's reply rather than
                                                // the request, so local state is cleared only for
                                                // predictions the server actually deleted.
                                                DeletePredictionForLists(deletedPreds.DeletedPredictionIds);
                                            }

                                        },
                    canExecute: () =>
                                {
                                    // Enabled only when a result producer exists and the cell
                                    // holds at least one prediction; the predictions are
                                    // recomputed on every query.
                                    return (Context.ResultProducer != null) && (DataMatrixTools.GetPredictionsFromSelectedCell(Context).Count > 0);
                                }
                );
                menuItem.Icon = DataMatrix.MenuItemsIconProvider.GetMenuItemIcon("Delete prediction");

                retVal.Add(menuItem);

                return retVal;
            }
        }

        private void DeletePredictionForLists(IEnumerable<int> deletedPreds)
        {
            // The lists are not reloaded from the server. Simply clear the prediction status
            // and refresh the list appearance.

            var glists = Context.Document.AllLists.Where(l => l is IGapFillingStateList).Cast<IGapFillingStateList>();
            // `glists` is a deferred query, so `AllLists` is filtered again for each ID. An ID
            // with no matching gap-filling list is skipped, and only the first matching list is
            // changed.
            foreach (var deletedPredId in deletedPreds)
            {
                var correspondingGL = glists.FirstOrDefault(l => (l.StateInformation.PredictionId.Equals(deletedPredId)));
                if (correspondingGL != null)
                {
                    correspondingGL.StateInformation.HasAcceptedPrediction = false;
                    DocumentTree.UpdateListAppearance(correspondingGL);
                    // A session without a view control skips this refresh, but
                    // `ActiveGapFillingSession` itself is dereferenced without a check.
                    correspondingGL.ActiveGapFillingSession.ViewControl?.UpdateCanAcceptPrediction();
                }
            }
        }

        /// <summary>
        /// The request carries the predictions' `DataId` values plus the document and list IDs. The
        /// reply is paired by position, so it must hold one text per prediction in the same order,
        /// and a shorter reply would throw in the loop.
        /// </summary>
        private async Task<IReadOnlyList<PredictionText>> GetPredictionTexts(IReadOnlyList<ToolboxDataPointResult> predictions)
        {
            var apiParameters = new GetPredictionsTextsAPIParameters(predictions.Select(p => p.DataId).ToList(), Context.Document.Id, Context.List.Id);

            var result = await ClientService.Client.ExecuteSessionActionAsync<GetPredictionsTextsAPIParameters, GetPredictionsTextsAPIResult>(apiParameters.GetMethodName(), Context.Document, Context.List, apiParameters);

            var retVal = new List<PredictionText>();

            for (int i = 0; i < predictions.Count; i++)
            {
                retVal.Add(new PredictionText(result.PredictionTexts[i], predictions[i]));
            }
            return retVal;
        }

        /// <summary>
        /// Subclass used for MultiSelection-Dialog, to avoid a ToolboxDataPointResult-ToString()-implementation
        /// </summary>
        private class PredictionText
        {
            private readonly ToolboxDataPointResult dataPointResult;
            private readonly string text;

            public PredictionText(string text, ToolboxDataPointResult dataPointResult)
            {
                this.text = text;
                this.dataPointResult = dataPointResult;
            }

            public string Text => text;

            public int Id => DataPointResult.DataId;

            public ToolboxDataPointResult DataPointResult => dataPointResult;


            /// <summary>
            /// The dialog displays items by their string form, so each entry shows the
            /// server-supplied text.
            /// </summary>
            public override string ToString()
            {
                return Text;
            }
        }

    }
}
