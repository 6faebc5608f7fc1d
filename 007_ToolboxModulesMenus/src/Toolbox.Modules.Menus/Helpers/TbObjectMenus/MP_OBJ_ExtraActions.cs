using System;
using RENDALOR.Localization;
using RENDALOR.UI.WPF.Tools.Commands;
using Toolbox.Client.Declarations.Services;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using Toolbox.Infrastructure.Views;

namespace Toolbox.Modules.Menus.Helpers.TbObjectMenus
{
    /// <summary>
    /// Provides the context menu items for ElementObjects.
    /// </summary>
    [Export(typeof(Toolbox.Infrastructure.IMenuItemsProvider<Toolbox.General.Objects.IToolboxObjectInfo>))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class MP_OBJ_ExtraActions : Toolbox.Infrastructure.IMenuItemsProvider< Toolbox.General.Objects.IToolboxObjectInfo>
    {
        /// <summary>
        /// Gets or sets the current ui state service.
        /// </summary>
        /// <value>The current UI state service.</value>
        [Import]
        public Toolbox.Infrastructure.ICurrentUIStateService UiStateService { get; set; }

        /// <summary>
        /// Gets or sets the tuning service.
        /// </summary>
        /// <value>The options tuner.</value>
        [Import]
        public IExecuteOptionsService OptionTuner { get; set; }

        /// <summary>
        /// Gets or sets the documenttree view.
        /// </summary>
        /// <value>The document tree.</value>
        [Import]
        public IDocumentTree DocumentTree { get; set; }

        #region ToolboxObjectContextMenu Methods

        private void SettngsCommandExecute()
        {
            OptionTuner.SetOptions(UiStateService.GetCurrentState(),
                                   Context);
        }

        private bool SettngsCommandCanExecute() => DocumentTree.SelectedDocument != null;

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
                if (!Context.HasOptions)
                {
                        return new List<object>();
                }

                return new[]
                       {
                           new MenuItem
                           {
                               Header = Properties.Lang.ResourceManager.Translate("MenuItem.Options")
                                       ,
                               Command = new ActionCommand(SettngsCommandExecute, SettngsCommandCanExecute)
                           }
                       };
            }
        }
    }
}
