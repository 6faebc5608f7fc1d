/*
 * Shows the picker where the user chooses which kind of information item to create. It binds the
 * picker to the given view model after localizing that model's items, and it closes without an
 * exit confirmation.
 */
using RENDALOR.UI.WPF.Tools.Dialogs;
using System.Windows;
using System.Windows.Controls;
using Toolbox.Client.Declarations;
using Toolbox.Desktop.Client.Services;
using Toolbox.Modules.Report.Wizard.Controls.Elements;
using Toolbox.Modules.Report.Wizard.Dialogs.Elements;
using Toolbox.Modules.Report.Wizard.Dialogs.ViewModels;
using Toolbox.Modules.Report.Wizard.Localization;
using Toolbox.UI.WPF.Controls.Wizard;

namespace Toolbox.Modules.Report.Wizard.Dialogs
{
    /// <summary>
    /// Interaction logic for CreateNewInfoItemDialog.xaml
    /// </summary>
    public partial class CreateNewInfoItemDialog : OkCancelDialog
    {
        public CreateNewInfoItemDialog(CreateNewInfoItemViewModel viewModel)
        {
            InitializeComponent();

            // localize the infoitems
            InfoItemLocalization.LocalizeInfoItems(viewModel.TtscModel.GetItems());

            this.RequestConfirmOnExit = false;

            // DataContext is set last, so bindings first see items whose texts are already
            // localized.
            this.DataContext = viewModel;
        }
    }
}
