/*
 * View model for the create-new dialog. It only holds the two-tier selection model of producers,
 * and the caller reads the user's selected item back from it after the dialog closes.
 */
using RENDALOR.UI.WPF.Tools.Practices;
using Prism.Mvvm;
using Toolbox.Docking.Client.Services;
using Toolbox.Infrastructure.TTSC;
using Toolbox.Modules.Report.Wizard.Controls.Elements;
using Toolbox.Modules.Report.Wizard.Dialogs.Elements;
using Toolbox.Modules.Report.Wizard.Localization;

namespace Toolbox.Modules.Report.Wizard.Dialogs.ViewModels
{
    public class CreateNewInfoItemViewModel : ViewModelBase
    {
        public CreateNewInfoItemViewModel(ITwoTierSelection ttscModel)
        {
            this.TtscModel = ttscModel;
        }

        #region [ ------------------------------------ Properties ------------------------------------- ] 

        private ITwoTierSelection _ttscModel;

        public ITwoTierSelection TtscModel
        {
            get { return _ttscModel; }
            set
            {
                _ttscModel = value;
                // Replacing the model raises a change notification, so the dialog's bindings
                // switch to the new list.
                this.OnPropertyChanged("TtscModel");
            }
        }


        #endregion [ ------------------------------------ Properties ------------------------------------- ] 
    }
}
