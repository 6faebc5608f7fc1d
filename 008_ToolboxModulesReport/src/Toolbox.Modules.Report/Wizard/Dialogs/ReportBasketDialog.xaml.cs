/*
 * Code-behind of the basket dialog. It binds the basket view model, localizes its items and adds a
 * Create New button to the dialog's buttons. It also supplies each item's context menu with
 * Preview and Delete entries, and Delete is routed to the view model, which asks for confirmation,
 * removes the item and rebuilds the list.
 */
using RENDALOR.Localization;
using RENDALOR.UI.WPF.Tools.Dialogs;
using RENDALOR.UI.WPF.Tools.Practices;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Toolbox.Infrastructure.TTSC;
using Toolbox.Modules.Report.Wizard.Controls.Elements;
using Toolbox.Modules.Report.Wizard.Dialogs.ViewModels;
using Toolbox.Modules.Report.Wizard.Localization;
using Toolbox.UI.WPF.Controls.TwoTierSelection;
using Toolbox.UI.WPF.Controls.Wizard;

namespace Toolbox.Modules.Report.Wizard.Dialogs
{
    /// <summary>
    /// Interaction logic for ReportBasketDialog.xaml
    /// </summary>
    public partial class ReportBasketDialog : OkCancelDialog
    {
        private ReportBasketViewModel _viewModel;

        public ReportBasketDialog(ReportBasketViewModel viewModel)
        {
            InitializeComponent();

            // Setup cmd
            this.ttscControl.GetContextMenuItemsByItemFunc = GetPreviewMenuItem;
            this.RequestConfirmOnExit = false;

            // View
            this._viewModel = viewModel;
            // The view model is kept in a field because the menu callbacks below call it long
            // after construction.
            this.DataContext = _viewModel;
            InfoItemLocalization.LocalizeInfoItems(viewModel.TtscModel.GetItems());

            Button btn_CreateNew = new Button()
            {
                Content = Toolbox.Modules.Report.Properties.Lang.ResourceManager.Translate("Button.CreateNew"),
                Margin = new Thickness(0, 0, 5, 0),
                Command = _viewModel.CreateNewCommand
            };

            // Index 0 puts Create New before the buttons the base dialog already holds.
            this.Buttons.Insert(0, btn_CreateNew);
        }

        /// <summary>
        /// Called by the selection control for an item whose menu opens; the item must be a
        /// TwoTierInformationItemWrapper or the cast throws.
        /// </summary>
        public IList<MenuItem> GetPreviewMenuItem(TwoTierSelectionExtendedItem item)
        {
            // Preview
            TwoTierInformationItemWrapper wrapper = (TwoTierInformationItemWrapper)item;
            MenuItem preview = MenuFactory.CreateItem(Toolbox.Modules.Report.Properties.Lang.ResourceManager.Translate("MenuItem.Preview"), wrapper.InfoItemWrapper.PreviewItem);

            // Delete is enabled only while CanDeleteItemFromBasket holds, that is for user-created
            // items; the bool returned by the deletion is not used here.
            MenuItem delete = MenuFactory.CreateItem(Toolbox.Modules.Report.Properties.Lang.ResourceManager.Translate("MenuItem.Delete"), async () =>
            {
                await _viewModel.DeleteItemFromBasket(wrapper.InfoItemWrapper.InfoItemR);
            }, () => _viewModel.CanDeleteItemFromBasket(wrapper.InfoItemWrapper.InfoItemR), null);

            return new List<MenuItem>() { preview, delete };
        }
    }
}
