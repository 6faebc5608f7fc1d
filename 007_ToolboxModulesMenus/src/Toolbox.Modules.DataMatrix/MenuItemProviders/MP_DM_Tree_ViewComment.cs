/*
 * Adds a "view comment" entry to a data cell's context menu when the cell's result producer, or
 * that producer's parent, is captioned "Comment". The item's command takes the first result for
 * the cell's chemical and formats it as text through the client's result formatter. It then shows
 * that text in a centred message dialog. MEF exports the class and fills the dialog and client
 * services.
 */
using RENDALOR.Localization;
using RENDALOR.Toolbox.CS.Declarations.Results;
using Prism.Commands;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Toolbox.Client.Declarations;
using Toolbox.Docking.Client.Services;
using Toolbox.Infrastructure;
using Toolbox.Infrastructure.MenuContexts;
using Toolbox.Infrastructure.Services;

namespace Toolbox.Modules.DataMatrix.MenuItemProviders
{
    /// <summary>
    /// NonShared gives each importer its own instance, so the Context set on one provider does not
    /// affect the others.
    /// </summary>
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof(IMenuItemsProvider<DM_DataCellContext>))]
    public class MP_DM_Tree_ViewComment : IMenuItemsProvider<DM_DataCellContext>
    {
        private DM_DataCellContext _context;
        public DM_DataCellContext Context { get => _context; set => _context = value; }
        public int Order => 1;

        [Import]
        public IDialogService DialogService { get; set; }

        [Import]
        public IToolboxClientService ClientService { get; set; }

        public IEnumerable<object> MenuItems
        {
            get
            {
                // Context must already be set before this getter runs; only ResultProducer is
                // null-checked here.
                if (Context.ResultProducer != null)
                {
                    // A null Parent makes the second comparison false rather than throwing, so
                    // only a direct or one-level-up "Comment" caption matches.
                    if (Context.ResultProducer.Caption == "Comment" || Context.ResultProducer.Parent?.Caption == "Comment")
                    {
                        List<object> items = new List<object>();
                        items.Add(new MenuItem()
                        {
                            Header = Toolbox.Modules.Menus.Properties.Lang.ResourceManager.Translate("MenuItem.ViewComment"),
                            Command = new DelegateCommand(() =>
                            {
                                // This runs when the item is clicked, not when the menu is built,
                                // so it reads the current Context at that moment; null or empty
                                // results leave comment null.
                                ToolboxResult comment = Context.ResultProducer.GetResults(Context.Chemical, false)?.FirstOrDefault();
                                string text = comment?.GetText(Context.Chemical, Context.ResultProducer, ClientService.Client.GetResultFormatter(null, true, int.MaxValue, true, false));
                                // Null, empty or whitespace-only text opens no dialog, so the
                                // click does nothing.
                                if (!string.IsNullOrWhiteSpace(text))
                                    DialogService.ShowMessage(text, Toolbox.Modules.Menus.Properties.Lang.ResourceManager.Translate("MenuItem.ViewComment.DialogTitle"), null, TextAlignment.Center);
                            }),
                            Icon = MenuItemsIconProvider.GetMenuItemIcon("Comment")
                        });
                        return items;
                    }
                }
                // An empty sequence rather than null.
                return Enumerable.Empty<object>();
            }
        }
    }
}
