/*
 * Adds an "explain prediction" entry to a data matrix cell's context menu and hands the chosen
 * QSAR prediction to an explainer service. The command is enabled only when the cell context has a
 * result producer and at least one QSAR data point result for the cell's chemical belongs to a
 * toolbox object that names a results explainer. On invocation the same filter runs again. If
 * several results qualify, the user picks one in a list dialog. The chosen result is then
 * formatted from the current UI state and passed to the explainer named by its toolbox object.
 * Context must be set before the menu is used, since both the enabled check and the filter read
 * it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Controls;
using RENDALOR.Localization;
using RENDALOR.Toolbox.CS.Declarations.Results;
using Prism.Commands;
using Toolbox.Client.Declarations;
using Toolbox.Client.Declarations.Interfaces;
using Toolbox.Client.Declarations.Results;
using Toolbox.Client.Declarations.Services;
using Toolbox.Infrastructure;
using Toolbox.Infrastructure.MenuContexts;
using Toolbox.Infrastructure.Services;
using Toolbox.Modules.DataMatrix;
using Toolbox.Modules.Menus.Properties;

namespace Toolbox.Modules.Menus.DataMatrixMenus
{
    /// <summary>
    /// Non-shared creation gives each composition its own instance, so each provider keeps its own
    /// Context.
    /// </summary>
    [Export(typeof(IMenuItemsProvider<DM_DataCellContext>))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class MP_DM_Data_ExplainPrediction : IMenuItemsProvider<DM_DataCellContext>
    {
        public DM_DataCellContext Context { get; set; }

        public int Order => 60;

        [Import]
        public IExtraActionsService ExtraActionsService { get; set; }

        /// <summary>
        /// The hosting toolbox client.
        /// </summary>
        [Import]
        public IToolboxClientService ClientService { get; set; }

        /// <summary>
        /// The dialog service of the hosting toolbox client provides methods for interaction with the user.
        /// </summary>
        [Import]
        public IDialogService DialogService { get; set; }

        /// <summary>
        /// The ui state service is used to interact with the current ui state.
        /// </summary>
        [Import]
        public ICurrentUIStateService UiStateService { get; set; }

        /// <summary>
        /// The explain service provides methods to explain prediction results.
        /// </summary>
        [Import]
        public IToolboxExplainerService ExplainService { get; set; }

        public IEnumerable<object> MenuItems
        {
            get
            {
                // A new list, menu item and command are built on every read, so each menu opening
                // binds to this instance's current Context.
                List<object> menuItems = new();

                MenuItem explainMenuItem = new MenuItem()
                {
                    Header = Lang.ResourceManager.Translate("MenuItem.ExplainPrediction"),
                    Command = new DelegateCommand(OnExplainPredictionInvokedAsync, CanExplainPrediction),
                    Icon = MenuItemsIconProvider.GetMenuItemIcon("Explain")
                };

                menuItems.Add(explainMenuItem);

                return menuItems;
            }
        }

        /// <summary>
        /// The null check on ResultProducer must come first, because GetSelectedPredictions calls
        /// it without checking, and the short-circuit of &amp;&amp; skips that call when it is
        /// null.
        /// </summary>
        private bool CanExplainPrediction()
        {
            return Context.ResultProducer != null &&
                   GetSelectedPredictions().Any();
        }

        /// <summary>
        /// Wraps a result for the selection dialog, which shows ToString, while the caller reads
        /// the original result back from Result.
        /// </summary>
        class ResultSelection
        {
            public readonly QsarDataPointResult Result;
            private readonly string resultText;

            public ResultSelection(QsarDataPointResult r, Toolbox.General.Substance.ITypedChemical chemical, Toolbox.General.EndpointTree.ITreeNode treeNode, RENDALOR.Toolbox.CS.Declarations.Results.IResultFormatter formatter)
            {
                this.Result = r;
                // Text is formatted once, at construction, with the chemical, tree node and
                // formatter passed in.
                resultText = r.GetText(chemical, treeNode, formatter);

                // A non-empty object caption is appended, giving "text (caption)", so equal texts
                // from different objects can be told apart in the list.
                if (!string.IsNullOrEmpty(r.ObjectId?.Caption))
                {
                    resultText += $" ({r.ObjectId.Caption})";
                }
            }

            public override string ToString()
            {
                return resultText;
            }
        }
        /// <summary>
        /// Returns void to fit DelegateCommand's Action parameter, so no caller can observe
        /// exceptions thrown by the awaited task.
        /// </summary>
        private async void OnExplainPredictionInvokedAsync()
        {
            await ExplainPredictionAsync();
        }

        /// <summary>
        /// Get the selected predictions.
        /// </summary>
        /// <returns>The selected predictions.</returns>
        private List<QsarDataPointResult> GetSelectedPredictions()
        {
            List<QsarDataPointResult> selectedResults = new();

            System.Collections.Generic.IEnumerable<RENDALOR.Toolbox.CS.Declarations.Results.ToolboxResult> resultCollection = Context.ResultProducer.GetResults(Context.Chemical);
            if (resultCollection != null)
            {
                // Keeps a result only if it is a QsarDataPointResult with a non-null ObjectId and
                // some toolbox object with the same Guid has a non-blank ResultsExplainer. The
                // producer's order is kept, which decides the preselected entry later.
                selectedResults.AddRange(resultCollection.Where(c => c is QsarDataPointResult r && r.ObjectId != null && ClientService.Client.ToolboxObjects.Any(o => o.Guid.Equals(r.ObjectId.Guid) && !string.IsNullOrWhiteSpace(o.ResultsExplainer))).Cast<QsarDataPointResult>());
            }

            return selectedResults;
        }

        /// <summary>
        /// Open the explain result window.
        /// </summary>
        private async Task ExplainPredictionAsync()
        {
            var selectedResults = GetSelectedPredictions();
            if (selectedResults.Any())
            {
                // Chemical and result producer for formatting and explaining come from the UI
                // state service, not from Context, which the filter used.
                var state = UiStateService.GetCurrentState();
                QsarDataPointResult selectedResult = selectedResults.First();
                RENDALOR.Toolbox.CS.Declarations.Results.IResultFormatter formatter = ClientService.Client.GetResultFormatter();
                // The dialog appears only for two or more results, with the first preselected.
                // Cancelling or returning null ends silently.
                if (selectedResults.Count > 1)
                {
                    var collection = selectedResults.Select(r => new ResultSelection(r, state.Chemical, state.ResultProducer, formatter)).Cast<object>().ToList();
                    object selectedObject = collection.First();
                    if (!DialogService.SelectOne(Lang.ResourceManager.Translate("SelectSpecificQSARResult"), "SingleSelection_List", collection, ref selectedObject) || selectedObject == null)
                    {
                        return;
                    }
                    // The cast holds because the dialog list contains only ResultSelection
                    // objects.
                    selectedResult = ((ResultSelection)selectedObject).Result;
                }
                // The object list is searched again here, so the missing-object and
                // missing-explainer cases below still get a message rather than failing.
                RENDALOR.Toolbox.CS.Declarations.ToolboxObjectsMetadata.ToolboxObjectInfo objInfo = ClientService.Client.ToolboxObjects.FirstOrDefault(o => o.Guid.Equals(selectedResult.ObjectId.Guid));

                if (objInfo == null)
                {
                    DialogService.ShowMessage(Lang.ResourceManager.Translate("Message.NoAssociatedObject"), Lang.ResourceManager.Translate("Message.ExplainPrediction"));
                    return;
                }

                if (string.IsNullOrWhiteSpace(objInfo.ResultsExplainer))
                {
                    // The caption is concatenated directly with the translated text, with no
                    // separator added.
                    DialogService.ShowMessage(objInfo.Caption + Lang.ResourceManager.Translate("ExplainObjectNoExplainer"), Lang.ResourceManager.Translate("Message.ExplainPrediction"));
                    return;
                }

                // The result text is formatted again from the UI state, separately from any text
                // shown in the dialog.
                string resultText = selectedResult.GetText(state.Chemical, state.ResultProducer, ClientService.Client.GetResultFormatter());
                IExplainResult res = new ExplainResult(state, resultText, objInfo, state.ResultProducer);
                // The explainer name stored on the toolbox object selects which explainer handles
                // the request.
                await ExplainService.ExplainExact(res, objInfo.ResultsExplainer);
            }
        }
    }
}
