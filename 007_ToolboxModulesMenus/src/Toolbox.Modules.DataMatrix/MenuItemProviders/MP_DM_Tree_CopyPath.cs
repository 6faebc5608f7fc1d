/*
 * Offers a "copy path" item on every tree cell. It places the cell producer's path captions on the
 * clipboard as a single text joined with '#'.
 */
namespace Toolbox.Modules.DataMatrix.MenuItemProviders
{
    using Prism.Commands;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using System.Windows;
    using System.Windows.Controls;
    using Toolbox.Client.Declarations;
    using Toolbox.Infrastructure;
    using Toolbox.Infrastructure.MenuContexts;
    using Toolbox.Modules.Menus.Properties;
    using RENDALOR.Localization;

    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof(IMenuItemsProvider<DM_TreeCellContext>))]
    public class MP_DM_Tree_CopyPath : IMenuItemsProvider<DM_TreeCellContext>
    {
        public DM_TreeCellContext Context { get; set; }

        /// <summary>
        /// Order 30 matches MP_DM_Tree_AddCommentRow, so this value alone does not decide which of
        /// those two items comes first.
        /// </summary>
        public int Order => 30;

        public IEnumerable<object> MenuItems
        {
            get
            {
                var menu = new List<object>();
                menu.Add(new MenuItem { Header = Lang.ResourceManager.Translate("MenuItem.CopyPath"), Command = new DelegateCommand(CopyPath), Icon = MenuItemsIconProvider.GetMenuItemIcon("Copy path") });
                return menu;
            }
        }

        private void CopyPath()
        {
            IResultProducer producer = Context.ResultProducer;

            // The captions are joined with '#', so ["A", "B", "C"] becomes "A#B#C". The
            // one-argument SetDataObject overload does not keep the text on the clipboard after
            // the application exits.
            Clipboard.SetDataObject(string.Join("#", producer.PathCaptions));
        }
    }
}
