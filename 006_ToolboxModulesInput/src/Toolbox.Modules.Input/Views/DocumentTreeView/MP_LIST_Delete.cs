/*
 * Builds three delete entries for a chemical list's context menu and exports them through MEF:
 * delete this list, delete all lists of its document, and delete all but this one. Each command
 * calls a controller delete method. It is enabled only when no control flow is active, no affected
 * list or descendant has a running task, and none holds an accepted gap-filling prediction. The
 * closures read Context when they are evaluated or run, so Context must be set first.
 */
using System.Linq;
using System.ComponentModel.Composition;
using System.Windows.Controls;
using Toolbox.Client.Declarations;
using RENDALOR.UI.WPF.Tools.Commands;
using Toolbox.Infrastructure;
using System.Collections.Generic;
using Toolbox.Infrastructure.Services;
using RENDALOR.Localization;
using Toolbox.Client.Declarations.Helpers;

namespace Toolbox.Modules.Input.Views.DocumentTreeView
{
    /// <summary>
    /// NonShared creation gives every importer its own instance, so the Context set on one provider
    /// does not leak into another menu.
    /// </summary>
    [Export(typeof(IMenuItemsProvider<IChemicalList>))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class MP_LIST_Delete : IMenuItemsProvider<IChemicalList>
    {
        [Import]
        public InputModuleController InputModuleControler { get; set; }

        [Import]
        public IToolboxClientService ClientService { get; set; }

        [Import]
        public IToolboxControlFlowService ControlFlowService { get; set; }

        /// <summary>
        /// Gets and sets the learned context of this provider
        /// </summary>
        public IChemicalList Context { get; set; }

        /// <summary>
        /// Gets the order number. Higher numbers are more at bottom
        /// </summary>
        public int Order { get { return 7; } }
        /// <summary>
        /// Gets the MenuItems provided by the provider and attaches the context to the command
        /// </summary>
        public IEnumerable<object> MenuItems
        {
            get
            {
                var items = new List<object>();

                items.Add(new MenuItem()
                {
                    Header = Toolbox.Modules.Input.Properties.Lang.ResourceManager.Translate("MenuItem.Delete"),
                    Command = new ActionCommand(() => InputModuleControler.DeleteList(Context), () =>
                        ControlFlowService.CurrentControlFlow == ToolboxControlFlow.None
                        && !HasRunningTask(Context)
                        && DeletableList(Context))
                });

                // The delete-all methods take DeletableList plus a list argument; here it is null,
                // while the next item passes Context.
                items.Add(new MenuItem()
                {
                    Header = Toolbox.Modules.Input.Properties.Lang.ResourceManager.Translate("MenuItem.DeleteAll"),
                    Command = new ActionCommand(() => InputModuleControler.DeleteAllLists(Context.Document.Id, DeletableList, null),
                        () =>
                        {
                            if (ControlFlowService.CurrentControlFlow != ToolboxControlFlow.None)
                                return false;

                            var list = Context.Document.ChildLists;

                            // This needs more than one list, so a document with a single list
                            // leaves that case to the plain Delete item.
                            return list.Count() > 1 && !list.Any(HasRunningTask) && list.All(DeletableList);
                        })
                });

                items.Add(new MenuItem()
                {
                    Header = Toolbox.Modules.Input.Properties.Lang.ResourceManager.Translate("MenuItem.DeleteAllButThis"),
                    Command = new ActionCommand(() => InputModuleControler.DeleteAllLists(Context.Document.Id, DeletableList, Context),
                        () =>
                        {
                            if (ControlFlowService.CurrentControlFlow != ToolboxControlFlow.None)
                                return false;

                            var a = Context;
                            // A null Context disables this item instead of throwing.
                            if (a == null) { return false; }

                            var other = ChemListHelper.AllListsNotInMyPath(a);
                            other.AddRange(ChemListHelper.AllListInTree(a, false));

                            // If the two helper results together are empty, there is nothing else
                            // to delete and the item is disabled.
                            return other.Any() && !other.Any(HasRunningTask) && other.All(DeletableList);
                        })
                });

                return items;
            }
        }

        /// <summary>
        /// This is a depth-first check that returns true as soon as the list or any descendant is
        /// running a task.
        /// </summary>
        private bool HasRunningTask(IChemicalList a)
        {
            if (a.IsTaskRunning)
                return true;

            return a.ChildLists.Any(HasRunningTask);
        }

        /// <summary>
        /// A list is deletable only if neither it nor any descendant is a gap-filling state list
        /// with an accepted prediction. A leaf passes because All on an empty sequence is true.
        /// </summary>
        private bool DeletableList(IChemicalList a)
        {
            if (a is IGapFillingStateList)
                if (((IGapFillingStateList)a).StateInformation.HasAcceptedPrediction)
                    return false;

            return a.ChildLists.All(DeletableList);
        }
    }
}
