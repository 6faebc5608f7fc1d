using System;
using RENDALOR.UI.WPF.Tools.Commands;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using Toolbox.General.Objects;
using Toolbox.Infrastructure.Generic;
using Window = System.Windows.Window;
using RENDALOR.Localization;

// ReSharper disable RedundantNameQualifier

namespace Toolbox.Modules.Menus.TbObjectMenus
{
    /// <summary>
    /// Provides the context menu items for ElementObjects.
    /// </summary>
    [Export(typeof(Toolbox.Infrastructure.IMenuItemsProvider<IToolboxObjectInfo>))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class MP_OBJ_About : Toolbox.Infrastructure.IMenuItemsProvider<Toolbox.General.Objects.IToolboxObjectInfo>
    {
        #region ToolboxObjectContextMenu Methods

        /// <summary>
        /// Shows the about dialog as the last ui element in in the dialogue.
        /// </summary>
        private void ShowAboutDialog()
        {
            AboutVisualizer.ShowAbout(Context);
        }

       
        #endregion

        /// <summary>
        /// Context the menu gets created for.
        /// </summary>
        /// <value>The context.</value>
        public Toolbox.General.Objects.IToolboxObjectInfo Context { get; set; }

        /// <summary>
        /// Ordering for the menu.
        /// </summary>
        /// <value>The order.</value>
        public int Order => Int32.MaxValue / 2;

        /// <summary>
        /// Additional menu items for the parent menu.
        /// </summary>
        /// <value>The menu items.</value>
        public IEnumerable<object> MenuItems
        {
            get
            {
                List<object> returnList = new List<object>();

                returnList.Add(new MenuItem
                               {
                                   Header = Properties.Lang.ResourceManager.Translate("MenuItem.About"),
                                   Command = new ActionCommand(ShowAboutDialog, ExistsAboutCommand)
                               });

                return returnList;
            }
        }


        /// <summary>
        /// Gets or sets the about visualizer.
        /// </summary>
        /// <value>The about visualizer.</value>
        [Import]
        public IAboutVisualizer AboutVisualizer { get; set; }


        private bool ExistsAboutCommand() => Context.ObjectAbout != null;
    }
}
