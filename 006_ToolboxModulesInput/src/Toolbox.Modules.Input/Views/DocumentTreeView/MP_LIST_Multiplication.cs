/*
 * Builds the "Multiplication" context-menu entry for a chemical list in the document tree,
 * offering one sub-entry per metabolism/transformation simulator plus tautomerism and
 * decomposition. Each leaf command checks at click time that the list has a target chemical, then
 * starts the matching multiply routine on a thread-pool task. That routine sends a
 * MultiplyStructureToList session action for the context list and hands its result dialogs and
 * list focusing back to the UI dispatcher. Context must be set before MenuItems is read, because
 * the enabled state and every action dereference it without a null check.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using RENDALOR.Toolbox.CS.Declarations.Session;
using RENDALOR.Toolbox.CS.Declarations.ToolboxObjectsMetadata;
using RENDALOR.UI.WPF.Tools.Commands;
using Toolbox.Client.Declarations;
using Toolbox.Client.Declarations.Services;
using Toolbox.General.ChemicalList;
using Toolbox.Infrastructure;
using Toolbox.Infrastructure.Services;
using Toolbox.Infrastructure.Views;
using Toolbox.Modules.Input.Properties;
using System.Windows.Controls;
using Toolbox.Infrastructure.Helpers;
using Toolbox.Docking.Client.Services;
using Toolbox.Client.Declarations.Remote;
using System.Threading.Tasks;
using System.Linq;
using System.Windows;
using Toolbox.General;
using RENDALOR.Localization;
using Toolbox.Client.Declarations.Services.Policies;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.ChemList;

namespace Toolbox.Modules.Input.Views.DocumentTreeView
{
    /// <summary>
    /// NonShared gives each MEF import its own instance, so the Context assigned by one menu host
    /// is not seen by another.
    /// </summary>
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof (IMenuItemsProvider<IChemicalList>))]
    public class MP_LIST_Multiplication : IMenuItemsProvider<IChemicalList>
    {
        #region Properties

        [Import]
        public IDocumentTree DocumentTree { get; set; }

        [Import]
        public IToolboxPolicyService PolicyService { get; set; }

        [Import]
        public IDialogService DialogService { get; set; }

        [Import]
        public IToolboxClientService ClientService { get; set; }

        /// <summary>
        /// Holds the list the menu is built for and that every command acts on; no member checks it
        /// for null.
        /// </summary>
        public IChemicalList Context { get; set; }

        #endregion

        #region IMenuItemsProvider Members

        public int Order
        {
            get { return 8; }
        }

        /// <summary>
        /// A new item tree is built on every read, so the enabled state, the policy-filtered
        /// simulator list and the commands follow the Context and policies current at that moment.
        /// </summary>
        public IEnumerable<object> MenuItems
        {
            get
            {
                var items = new List<object>();

                // Enabled only for a list with exactly one entry that also has a parent: Count 2
                // gives false, and Count 1 with a null Parent gives false; the sub-entries are
                // still built either way.
                var multiplication = new MenuItem
                {
                    Header = Lang.ResourceManager.Translate("MenuItem.Multiplication"),
                    IsEnabled = !(Context.Count != 1 || Context.Parent == null)
                };
                var multiplicationChildren = new List<MenuItem>
                {
                    new MenuItem
                    {
                        // Drops the entry whose caption matches the translated
                        // "DoNotAccountMetabolism" before the Simulator scope policies are
                        // applied, then drops any caption equal to "Tautomerism" in any casing,
                        // since tautomerism has its own entry below, and sorts the rest by
                        // caption.
                        Header = Lang.ResourceManager.Translate("MenuItem.Metabolism/Transformations"),
                        ItemsSource = PolicyService.ApplyObjectScopePolicies(
                                ClientService.Client.Metabolisms.
                                    Where(m => m.Caption != Lang.ResourceManager.Translate("DoNotAccountMetabolism")),
                                ToolboxObjectScope.Simulator).
                            Where(m => !m.Caption.Equals("Tautomerism", StringComparison.InvariantCultureIgnoreCase)).
                            OrderBy(m => m.Caption).
                            Select(CreateMetabolismMenuItem).
                            ToList()
                    },
                    new()
                    {
                        Header = Lang.ResourceManager.Translate("MenuItem.Tautomerism"),
                        Command = new ActionCommand(OnTautomerism)
                    },
                    new()
                    {
                        Header = Lang.ResourceManager.Translate("MenuItem.Decomposition"),
                        Command = new ActionCommand(OnDecomposition, CanDecompose)
                    }
                };

                multiplication.ItemsSource = multiplicationChildren;

                items.Add(multiplication);

                return items;
            }
        }

        #endregion
        #region Private
        private void InvokeShowNoTargetMessage()
        {
            // Dispatcher.Invoke runs the dialog on the UI thread and blocks the caller until it
            // returns, whichever thread calls it.
            Application.Current.Dispatcher.Invoke(ShowNoTargetMessage);
        }
        /// <summary>
        /// The only caller passes MultiplicationType.Decomposition; the request names the document
        /// and list by id and is awaited as a session action labelled with the translated action
        /// name.
        /// </summary>
        private async Task MultiplyByDecomposition(MultiplicationType allCompositions)
        {
            ListMultiplicationOptions listMultiplicationOptions = new ListMultiplicationOptions(allCompositions);
            MultiplyStructureToListAPIParameters parameters = new MultiplyStructureToListAPIParameters(Context.Document.Id, Context.Id, listMultiplicationOptions);
            IDocument document = Context.Document;
            MultiplyStructureToListAPIResult result = await ClientService.Client.ExecuteSessionActionAsync<MultiplyStructureToListAPIParameters, MultiplyStructureToListAPIResult>(Lang.ResourceManager.Translate("Action.Decomposition"), document, Context, parameters);
            // A canceled action returns quietly, with no dialog and no change of focus.
            if (result.Canceled)
            {
                return;
            }

            // A negative ResultListId signals that no list was produced, so only the informational
            // message is shown.
            if (result.ResultListId < 0)
            {
                Application.Current.Dispatcher.Invoke(() =>
                {
                    DialogService.ShowMessage(Lang.ResourceManager.Translate("Message.NoProductsCreated"),
                        Lang.ResourceManager.Translate("MessageBox.Information.Title"));
                });
            }
            else
            {
                // This code runs after an await on a thread-pool task started by Task.Run, so the
                // dialog and the tree focus are marshalled to the UI thread; focusing happens only
                // after ShowMessage returns.
                Application.Current.Dispatcher.Invoke(() =>
                {
                    DialogService.ShowMessage(Lang.ResourceManager.Format("Message.ParentListCreated", result.ChildListsIds.Count),
                        Lang.ResourceManager.Translate("MessageBox.Information.Title"));

                    FocusChemList(parameters, result);
                });
            }
        }

        private async Task MultiplyByTautomerism()
        {
            // Tautomerism has no simulator picked from the menu; it passes the fixed
            // ToolboxConsts.TautoMetaboGuid as the simulator id instead.
            var parameters = new MultiplyStructureToListAPIParameters(Context.Document.Id, Context.Id, new ListMultiplicationOptions(MultiplicationType.Tautomerism, ToolboxConsts.TautoMetaboGuid));
            MultiplyStructureToListAPIResult result = await ClientService.Client.ExecuteSessionActionAsync<MultiplyStructureToListAPIParameters, MultiplyStructureToListAPIResult>(Lang.ResourceManager.Translate("Action.Tautomerism"), Context.Document, Context, parameters);
            if (result.Canceled)
            {
                return;
            }

            if (result.ResultListId < 0)
            {
                Application.Current.Dispatcher.Invoke(() =>
                {
                    DialogService.ShowMessage(Lang.ResourceManager.Translate("Message.NoMetabolitesCreated"),
                        Lang.ResourceManager.Translate("MessageBox.Information.Title"));
                });
            }
            else
            {
                Application.Current.Dispatcher.Invoke(() =>
                {
                    DialogService.ShowMessage(Lang.ResourceManager.Format("Message.ParentListCreated", result.ChildListsIds.Count),
                        Lang.ResourceManager.Translate("MessageBox.Information.Title"));

                    FocusChemList(parameters, result);
                });
            }
        }

        /// <summary>
        /// Same request and result handling as the tautomerism path, but the simulator id is the
        /// Guid of the metabolism chosen in the menu.
        /// </summary>
        private async Task MultiplyByMetabolism(MetabolismToolboxObjectInfo metabolism)
        {
            var listMultiplicationOptions = new ListMultiplicationOptions(MultiplicationType.Metabolism, metabolism.Guid);
            var parameters = new MultiplyStructureToListAPIParameters(Context.Document.Id, Context.Id, listMultiplicationOptions);
            var result = await ClientService.Client.ExecuteSessionActionAsync
                <MultiplyStructureToListAPIParameters, MultiplyStructureToListAPIResult>(
                Lang.ResourceManager.Translate("Action.Metabolism"),
                Context.Document,
                Context,
                parameters);

            if (result.Canceled)
            {
                return;
            }

            if (result.ResultListId < 0)
            {
                Application.Current.Dispatcher.Invoke(() =>
                {
                    DialogService.ShowMessage(Lang.ResourceManager.Translate("Message.NoMetabolitesCreated"),
                        Lang.ResourceManager.Translate("MessageBox.Information.Title"));
                });
            }
            else
            {
                Application.Current.Dispatcher.Invoke(() =>
                {
                    DialogService.ShowMessage(Lang.ResourceManager.Format("Message.ParentListCreated", result.ChildListsIds.Count),
                        Lang.ResourceManager.Translate("MessageBox.Information.Title"));

                    FocusChemList(parameters, result);
                });
            }
        }

        /// <summary>
        /// Takes the document id from the sent parameters rather than from Context, pairing it with
        /// the id of the list the action created.
        /// </summary>
        private void FocusChemList(MultiplyStructureToListAPIParameters parameters,
            MultiplyStructureToListAPIResult result)
        {
            DocumentTreeHelperApi.FocusChemList(ClientService, DocumentTree, parameters.DocumentId,
                result.ResultListId);
        }

        #endregion

        /// <summary>
        /// The local function captures m, so each generated item runs its own simulator rather than
        /// whichever one was built last.
        /// </summary>
        private MenuItem CreateMetabolismMenuItem(MetabolismToolboxObjectInfo m)
        {
            return new MenuItem()
            {
                Header = m.Caption,
                Command = new ActionCommand(RunMetabolism)
            };

            void RunMetabolism()
            {
                // The target chemical is checked when the item is clicked, not when the menu is
                // built, so the menu can be opened for lists without a target.
                if (Context.TargetChemical != null)
                {
                    // The task is not kept; the handler returns at once while the request runs off
                    // the UI thread.
                    Task.Run(Metabolize);
                    return;
                }

                InvokeShowNoTargetMessage();

                async Task Metabolize()
                {
                    await MultiplyByMetabolism(m);
                }
            }
        }

        private void OnTautomerism()
        {
            // Same pattern as the metabolism items: verify a target exists, then start the request
            // on the thread pool without awaiting it.
            if (Context.TargetChemical != null)
            {
                Task.Run(RunTautomerism);
            }
            else
            {
                InvokeShowNoTargetMessage();
            }
            async Task RunTautomerism()
            {
                await MultiplyByTautomerism();
            }
        }
        private void OnDecomposition()
        {
            // Identical guard to tautomerism; without a target the shared no-target message is
            // shown and no request is sent.
            if (Context.TargetChemical != null)
            {
                Task.Run(RunDecomposition);
            }
            else
            {
                InvokeShowNoTargetMessage();
            }
            async Task RunDecomposition()
            {
                await MultiplyByDecomposition(MultiplicationType.Decomposition);
            }
        }

        /// <summary>
        /// Used as the ActionCommand can-execute check, so the Decomposition item is available only
        /// for list types that ChemListTypeHelper accepts for multiplication by target.
        /// </summary>
        private bool CanDecompose()
        {
            return ChemListTypeHelper.CanBeMultipliedByTarget(Context.ListType);
        }

        private void ShowNoTargetMessage()
        {
            // The same message key is shown for the metabolism, tautomerism and decomposition
            // commands whenever the list has no target chemical.
            DialogService.ShowMessage(Lang.ResourceManager.Translate("MessageBox.ContextMenu.ChemList.Multiplication.Tautomerism"), Lang.ResourceManager.Translate("MessageBox.Information.Title"));
        }
    }
}
