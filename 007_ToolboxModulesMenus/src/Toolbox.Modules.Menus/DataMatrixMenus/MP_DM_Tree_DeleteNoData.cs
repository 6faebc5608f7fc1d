/*
 * Offers one menu entry on a data-matrix tree cell. It asks the session to remove chemicals that
 * have no data for the clicked endpoint node, then reports how many were removed. The entry is
 * yielded only when the cell's result producer is an endpoint node. Its command is enabled only
 * while a context exists, the list is not busy, and the list type allows deletion. Gap-filling
 * state lists are refused with a message before any session call is made.
 */
#region using

using RENDALOR.Localization;
using RENDALOR.UI.WPF.Tools.Commands;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.Data;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Toolbox.Client.Declarations;
using Toolbox.Docking.Client.Services;
using Toolbox.General.ChemicalList;
using Toolbox.General.EndpointTree.Endpoint;
using Toolbox.Infrastructure;
using Toolbox.Infrastructure.MenuContexts;
using Toolbox.Infrastructure.Services;
using Toolbox.Modules.DataMatrix;

#endregion

namespace Toolbox.Modules.Menus.DataMatrixMenus
{
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof(IMenuItemsProvider<DM_TreeCellContext>))]
    public class MP_DM_Tree_DeleteNoData : IMenuItemsProvider<DM_TreeCellContext>
    {
        #region Constructor

        #endregion

        #region Events

        #endregion

        #region Instance Methods

        /// <summary>
        /// Removal happens server-side through the session action; this method only builds the
        /// parameters from list, document and node ids, then shows the outcome.
        /// </summary>
        private async void DeleteWithoutData()
        {
            string caption = Properties.Lang.ResourceManager.Translate("MenuItem.RemoveChemicals");

            // This check runs at execution time, separately from CanDeleteWithoutData, which looks
            // only at the list type and busy flag.
            if (Context.List is IGapFillingStateList)
            {
                this.DialogService.ShowMessage(Properties.Lang.ResourceManager.Translate("Message.CannotRemoveChemicals"), caption);
                return;
            }

            DeleteChemWithoutDataParameters deleteChemWithoutDataParameters = new DeleteChemWithoutDataParameters(Context.List.Id, Context.Document.Id, Context.ResultProducer.Id);
            DeleteChemWithoutDataResult deleteChemWithoutDataResult = await this.ClientService.Client.ExecuteSessionActionAsync<DeleteChemWithoutDataParameters, DeleteChemWithoutDataResult>(Properties.Lang.ResourceManager.Translate("Action.FilteringChemicals"), Context.Document, Context.List, deleteChemWithoutDataParameters);

            // Joins the node's captions with backslashes, so captions "A" and "B" give "A\B" for
            // the message.
            String treePath = String.Join("\\", Context.ResultProducer.PathCaptions);
            // A count of zero gets its own wording; any other count is formatted together with the
            // tree path.
            String message = deleteChemWithoutDataResult.RemovedChemicals == 0 ? Properties.Lang.ResourceManager.Translate("Message.NoChemicalsRemoved") :
                                                                                 Properties.Lang.ResourceManager.Format("Message.RemovedChemicals", deleteChemWithoutDataResult.RemovedChemicals, treePath);

            this.DialogService.ShowMessage(message, caption);
        }

        private Boolean CanDeleteWithoutData()
        {
            // A null Context or a busy list disables the command.
            if (Context != null && !Context.List.IsBusy)
            {
                return ChemListTypeHelper.CanDeleteWithoutData(Context.List.ListType);
            }

            return false;
        }

        #endregion

        #region Properties

        [Import]
        public IDialogService DialogService { get; set; }

        [Import]
        public IToolboxClientService ClientService { get; set; }

        public DM_TreeCellContext Context { get; set; }

        /// <summary>
        /// Sort position among the providers for tree cells.
        /// </summary>
        public Int32 Order => 30;

        public IEnumerable<Object> MenuItems
        {
            get
            {
                // Because this getter is an iterator, Context is read when the items are
                // enumerated, not when the property is read, so Context must be set by then.
                if (this.Context.ResultProducer is ITreeNodeEndpoint)
                {
                    yield return new MenuItem { Header = Properties.Lang.ResourceManager.Translate("MenuItem.RemoveChemicals"), Icon = MenuItemsIconProvider.GetMenuItemIcon("RemoveChemWithoutData"), IsCheckable = false, Command = new ActionCommand(DeleteWithoutData, CanDeleteWithoutData) };
                }

                yield break;
            }
        }

        #endregion
    }
}
