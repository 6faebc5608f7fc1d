/*
 * Adds one "Rename" context-menu entry for a chemical list. MEF creates a new instance per import
 * (NonShared). When the entry runs, it asks for a new name through the dialog service, with the
 * field pre-filled with the list's current caption. It then starts a rename session action for the
 * list and its document. The entry is disabled while a task runs on the list. Context must be set
 * before the command runs or is queried, because both the handler and the CanExecute check
 * dereference it.
 */
using RENDALOR.Localization;
using RENDALOR.UI.WPF.Tools.Commands;
using Toolbox.Client.Declarations;
using Toolbox.Infrastructure;
using Toolbox.Infrastructure.Services;
using System;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.ChemList;

namespace Toolbox.Modules.Input.Views.DocumentTreeView
{
    [System.ComponentModel.Composition.Export(typeof(IMenuItemsProvider<IChemicalList>))]
    [System.ComponentModel.Composition.PartCreationPolicy(System.ComponentModel.Composition.CreationPolicy.NonShared)]
    public class MP_LIST_Rename : IMenuItemsProvider<IChemicalList>
    {
        #region MEF Imports

        [System.ComponentModel.Composition.Import]
        public InputModuleController InputModuleControler { get; set; }

        [System.ComponentModel.Composition.Import]
        public IToolboxClientService ClientService { get; set; }

        [System.ComponentModel.Composition.Import]
        public IDialogService DialogService { get; set; }

        #endregion // MEF Imports

        #region Overridden properties and methods

        public IChemicalList Context { get; set; }

        public int Order => 6;

        public System.Collections.Generic.IEnumerable<object> MenuItems
        {
            get
            {
                // Each read builds a new list and a new ActionCommand, so every menu that reads
                // MenuItems gets its own command bound to this instance.
                System.Collections.Generic.List<object> menuItemList = new System.Collections.Generic.List<object>();

                menuItemList.Add(
                    new System.Windows.Controls.MenuItem()
                    {
                        Header = Properties.Lang.ResourceManager.Translate("MenuItem.RenameHeader"),
                        Command = new ActionCommand(this.OnCommandExecute, this.CanCommandExecute)
                    }
                );

                return menuItemList;
            }
        }

        /// <summary>
        /// Show a dialog and rename the selected document
        /// </summary>
        private void OnCommandExecute()
        {
            string renameTo = this.Context.Caption;
            // RequestInput writes the edited text back into renameTo through the out parameter. A
            // false return, such as a cancelled dialog, ends the method before any session call is
            // made.
            if (!this.DialogService.RequestInput(Properties.Lang.ResourceManager.Translate("Dialog.RenameList"), Properties.Lang.ResourceManager.Translate("Name"), renameTo, out renameTo))
                return;

            // The rename request is addressed by the list id and its owning document id.
            var parameters = new SessionRenameListParameters(
                this.Context.Id,
                this.Context.Document.Id,
                renameTo);

            // The call is made without await, so the menu handler returns at once. The translated
            // action title, the document and the list are passed along with the parameters.
            this.ClientService.Client.ExecuteSessionActionAsync<SessionRenameListParameters, SessionRenameListResult>(Properties.Lang.ResourceManager.Translate("Action.RenameList"), this.Context.Document, Context, parameters);
        }

        /// <summary>
        /// A rename command is executable if the current operation allows to rename
        /// </summary>
        private bool CanCommandExecute()
        {
            // Renaming is allowed only while no task is running on the list.
            return !this.Context.IsTaskRunning;
        }
        #endregion // Overridden properties and methods


    }
}
