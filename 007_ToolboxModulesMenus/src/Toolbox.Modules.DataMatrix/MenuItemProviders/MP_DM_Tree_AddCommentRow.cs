/*
 * Adds an "add comment row" item to tree cells whose result producer is captioned exactly
 * "Comment". When clicked, it asks the user for a row name and sends an AddCommentRow session
 * action for the cell's document, list and producer. The dialog service supplies the name and the
 * client service runs the action.
 */
namespace Toolbox.Modules.DataMatrix.MenuItemProviders
{
    using Prism.Commands;
    using System.Collections.Generic;
    using System.Linq;
    using System.ComponentModel.Composition;
    using System.Windows.Controls;
    using Toolbox.Client.Declarations.Services;
    using Toolbox.Infrastructure;
    using Toolbox.Infrastructure.MenuContexts;
    using Toolbox.Infrastructure.Services;
    using RENDALOR.Localization;
    using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.ChemList;
    using Toolbox.Client.Declarations;
    using Toolbox.Modules.Menus.Properties;

    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof(IMenuItemsProvider<DM_TreeCellContext>))]
    public class MP_DM_Tree_AddCommentRow : IMenuItemsProvider<DM_TreeCellContext>
    {
        public DM_TreeCellContext Context { get; set; }

        public int Order => 30;

        [Import]
        public IDialogService DialogService { get; set; }

        [Import]
        public IToolboxClientService ClientService { get; set; }

        public IEnumerable<object> MenuItems
        {
            get
            {

                // The comparison is ordinal and case-sensitive, so "comment" gets no item. A
                // missing producer or a different caption yields an empty sequence rather than
                // null, which lets callers enumerate the result safely.
                if (Context.ResultProducer == null || Context.ResultProducer.Caption != "Comment")
                    return Enumerable.Empty<object>();

                var menu = new List<object>();
                menu.Add(new MenuItem { Header = Lang.ResourceManager.Translate("MenuItem.AddCommentRow"), Command = new DelegateCommand(AddCommentRow), Icon = MenuItemsIconProvider.GetMenuItemIcon("Comment") });
                return menu;
            }
        }

        private async void AddCommentRow()
        {
            // The producer is read from Context when the command runs, not when the menu was
            // built.
            IResultProducer resultProducer = Context.ResultProducer;

            // The method stops if the dialog is cancelled or the name is empty or only whitespace.
            // For example, "   " adds nothing. Otherwise the name is used as typed, without
            // trimming.
            if (!DialogService.RequestInput<string>(Lang.ResourceManager.Translate("Action.AddCommnetRow"), Lang.ResourceManager.Translate("Action.AddCommnetRow.Name"), "", out string commentRowName)
                || string.IsNullOrWhiteSpace(commentRowName))
                return;

            // The translated action caption, the document and the list go to the client along with
            // parameters that carry the document id, list id, producer id and the new row name.
            await ClientService.Client.ExecuteSessionActionAsync<AddCommentRowParameters, AddCommentRowResult>(Lang.ResourceManager.Translate("Action.AddCommnetRow"), Context.Document, Context.List,
                    new AddCommentRowParameters(Context.Document.Id, Context.List.Id) { ProducerId = resultProducer.Id, RowName = commentRowName }, true);
        }
    }
}
