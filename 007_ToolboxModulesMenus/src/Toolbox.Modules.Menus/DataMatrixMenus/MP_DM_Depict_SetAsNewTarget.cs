/*
 * Supplies two context-menu entries for a depiction cell, each of which creates a new work
 * sub-list with a chosen chemical as its target. One entry uses the cell's own chemical. The other
 * lets the user edit that chemical's SMILES in a dialog, searches by the result, and takes the
 * first hit as the target. A new instance is created for each use, and the imported services are
 * filled in for it. Context must be set before either action runs, because both read it.
 */
#region using

using RENDALOR.Localization;
using RENDALOR.UI.WPF.Controls.Dialogs.StructureInput;
using RENDALOR.UI.WPF.Tools.Practices;
using RENDALOR.Toolbox.CS.Declarations.Substance;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using Toolbox.Client.Declarations;
using Toolbox.Docking.Client.Services;
using Toolbox.General.ChemicalList;
using Toolbox.Infrastructure;
using Toolbox.Infrastructure.MenuContexts;
using Toolbox.Infrastructure.Services;
using Toolbox.Infrastructure.Views;
using Toolbox.Modules.DataMatrix;

#endregion

namespace Toolbox.Modules.Menus.DataMatrixMenus
{
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof(IMenuItemsProvider<DM_DepictionCellContext>))]
    public class MP_DM_Depict_SetAsNewTarget : IMenuItemsProvider<DM_DepictionCellContext>
    {
        #region Constructor

        #endregion

        #region Events

        #endregion

        #region Instance Methods

        /// <summary>
        /// Fills the dialog with the current chemical's SMILES, searches by whatever the user
        /// confirms, and builds a sub-list from the matches with no parent list.
        /// </summary>
        private async void EditNewTarget()
        {
            StructureInputDialog dlg = new StructureInputDialog(StructureInputMode.SingleCompound, true)
            {
                Title = Properties.Lang.ResourceManager.Translate("Title.EditSMILES"),
                SMILES = Context.Chemical.RSmiles
            };

            // Cancelling the dialog ends here, so no search is run.
            if (!DialogService.ShowDialog(dlg))
            {
                return;
            }

            // Item1 is the list that was searched and Item2 holds positions into it; the third
            // item is not read here.
            Tuple<IChemicalList, List<Int32>, Boolean> inputResults = await InputModuleController.GetListWithSearchBySmilesResults(dlg.SMILES, true);
            // A missing result or zero matches ends quietly, with no message and no list created.
            if (inputResults == null || inputResults.Item2.Count == 0)
            {
                return;
            }

            // Only the first listed position becomes the target, even when several matches exist.
            // All of Item2 is still passed as the sub-list's contents.
            var newChem = inputResults.Item1[inputResults.Item2.First()];

            string caption = Properties.Lang.ResourceManager.Format("ListCaption", Context.List.Caption);

            await ClientService.Client.CreateSubListAsync(caption, ChemListType.WorkList, null, null, inputResults.Item1, inputResults.Item2, newChem);
        }

        /// <summary>
        /// Copies only the cell's chemical into a new work list and makes that chemical its target.
        /// </summary>
        private void SetAsNewTarget()
        {
            string caption = Properties.Lang.ResourceManager.Format("NewListCaption", Context.List.Caption);

            IChemicalList list = Context.List;

            // If the current list already has a target, the new list is attached to the root of
            // the parent chain instead of nesting deeper. For example, from C in A→B→C the parent
            // becomes A. A list with no target is itself the parent.
            if (list.TargetChemical != null)
            {
                while (list.Parent != null)
                {
                    list = list.Parent;
                }
            }

            // Context.List is passed as the source even when the parent was moved to the root.
            ClientService.Client.CreateSubListAsync(caption, ChemListType.WorkList, null, list, Context.List, new[] { Context.Chemical.ChemRef }, Context.Chemical.ChemRef);
        }

        #endregion

        #region Properties

        public DM_DepictionCellContext Context { get; set; }

        [Import]
        public IToolboxClientService ClientService { get; set; }

        [Import]
        public IDialogService DialogService { get; set; }

        [Import]
        public IInputModuleController InputModuleController { get; set; }

        /// <summary>
        /// Sort position among the providers for depiction cells.
        /// </summary>
        public Int32 Order => 1;

        public IEnumerable<Object> MenuItems
        {
            get
            {
                // A fresh list and fresh items are built on every read.
                return
                    new List<Object>
                    {
                        MenuFactory.CreateItem(Properties.Lang.ResourceManager.Translate("MenuItem.SetNewTarget"), SetAsNewTarget, null, MenuItemsIconProvider.GetMenuItemIcon("Set as new target")),
                        MenuFactory.CreateItem(Properties.Lang.ResourceManager.Translate("MenuItem.EditTarget"), EditNewTarget, null, MenuItemsIconProvider.GetMenuItemIcon("Edit and set as new target"))
                    };

            }
        }

        #endregion
    }
}
