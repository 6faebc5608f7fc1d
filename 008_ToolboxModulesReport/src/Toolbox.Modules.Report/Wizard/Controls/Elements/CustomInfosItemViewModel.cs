/*
 * Keeps an observable list of wrappers that mirrors a section item's CustomInfos and localizes
 * each item as it enters. The constructor builds the initial list, then subscribes to the section
 * item's add, remove and move events so the list follows those changes. The add/remove command
 * fetches every available info item from the client and marks those already present. It then shows
 * a basket dialog and, on OK, replaces CustomInfos and rebuilds the list. The prediction ID is
 * optional and exists only when the wizard services implement IPredictionWizard.
 */
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.Wizard.InfoItems;
using RENDALOR.Toolbox.CS.Declarations.Wizard.Layout;
using RENDALOR.Toolbox.CS.Declarations.Wizard.Layout.Components.SectionItems;
using RENDALOR.UI.WPF.Tools.Commands;
using RENDALOR.UI.WPF.Tools.Dialogs;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Toolbox.Client.Declarations;
using Toolbox.Client.Declarations.Report;
using Toolbox.Infrastructure.TTSC;
using Toolbox.Modules.Report.Wizard.Dialogs;
using Toolbox.Modules.Report.Wizard.Dialogs.ViewModels;
using Toolbox.Modules.Report.Wizard.Localization;
using Toolbox.Modules.Report.Wizard.Wizards.Interfaces;
using Toolbox.UI.WPF.Controls.TwoTierSelection.Model;
using Toolbox.UI.WPF.Controls.Wizard;
using Toolbox.UI.WPF.Controls.Wizard.Wizards.Interfaces;

namespace Toolbox.Modules.Report.Wizard.Controls.Elements
{
    public class CustomInfosItemViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Null unless the services implement IPredictionWizard, and it stays null if
        /// GetPredictionId returns null. It is passed to every wrapper and to the dialog view
        /// model.
        /// </summary>
        private readonly ReportLayoutPredictionID predictionId;

        private readonly WizardLayoutCustomInfosSectionItem sectionItem;
        private readonly Window ownerWindow;
        private readonly ClientWizardImports clientMefImports;
        private readonly IChemicalList chemicalList;
        private readonly WizardLayout wizardLayout;
        
        public CustomInfosItemViewModel(WizardLayoutCustomInfosSectionItem sectionItem, IClientWizardServices wizardServices)
        {
            // The "as" cast yields null for services without prediction support, so the lookup is
            // skipped instead of throwing.
            var predictionId = (wizardServices as IPredictionWizard)?.GetPredictionId(sectionItem.ObjectId);

            this.sectionItem = sectionItem;
            this.clientMefImports = wizardServices.GetClientMefImports();
            this.chemicalList = wizardServices.GetChemicalList();
            this.ownerWindow = wizardServices.OwnerWindow;
            this.wizardLayout = wizardServices.GetWizardLayout();

            this.predictionId = predictionId;

            this.InformationItemList = new ObservableCollection<InformationItemWrapper>
                (sectionItem.CustomInfos.Select(LocalizedInfoItemToCustomInfosItem));

            // Subscribing after the list is built keeps it aligned index for index with
            // CustomInfos, which the move handlers rely on.
            sectionItem.ItemAdded += ItemAdded;
            sectionItem.ItemRemoved += ItemRemoved;
            // The index is the item's position before the move: MovedUp(3) moves element 3 to 2,
            // and MovedDown(3) moves it to 4.
            sectionItem.ItemMovedUp += (index) => InformationItemList.Move(index, index - 1);
            sectionItem.ItemMovedDown += (index) => InformationItemList.Move(index, index + 1);
        }

        #region Properties
        public string Title => sectionItem.Caption;

        public string HintText => sectionItem.HintText;

        public bool CanAddItems => !sectionItem.IsReadOnly;

        public bool HasHintText => !string.IsNullOrEmpty(sectionItem.HintText);

        private ObservableCollection<InformationItemWrapper> informationItemList;
        public ObservableCollection<InformationItemWrapper> InformationItemList
        {
            get => informationItemList;
            private set
            {
                informationItemList = value;
                // Needed when the whole collection is replaced after the dialog; Add, Remove and
                // Move on the collection notify on their own.
                NotifyPropertyChanged();
            }
        }

        ICommand addRemoveFromListCommand;
        public ICommand AddRemoveFromListCommand
        {
            get
            {
                // Created on first access, so every later get returns the same command instance.
                if (addRemoveFromListCommand == null)
                {
                    addRemoveFromListCommand = new ActionCommand(AddRemoveFromList);
                }
                return addRemoveFromListCommand;
            }
        }
        #endregion

        /// <summary>
        /// Wraps every fetched info item and flags it as selected when its InfoItem.Id already
        /// appears in CustomInfos. For example, with CustomInfos holding ids 4 and 9, only the
        /// wrappers for 4 and 9 start selected.
        /// </summary>
        public async Task<TwoTierSelectionModel> CreateTtscModel()
        {
            // Unwraps the nested ID to a plain nullable int; null is passed to the query when
            // there is no prediction.
            int? predictionId = null;

            if (this.predictionId != null)
                predictionId = this.predictionId.PredictionId.Id;
            
            var infoItemList = 
                (await clientMefImports.Client.GetInfoItemsAsync(this.chemicalList, true, true, predictionId))
                .Select((si) => new InformationItemWrapper(this.wizardLayout, sectionItem, si, clientMefImports, this.predictionId, this.chemicalList))
                .Select((ii) => new TwoTierInformationItemWrapper(ii, this.sectionItem.CustomInfos.Any(si => si.InfoItem.Id == ii.InfoItemR.InfoItem.Id)))
                .Cast<TwoTierSelectionExtendedItem>()
                .ToList();

            return ReportWizardTools.CreateTtscModel(infoItemList, true, "Domain");
        }

        public event PropertyChangedEventHandler? PropertyChanged;

        void NotifyPropertyChanged([CallerMemberName] string property = "")
        {
            if (PropertyChanged != null)
                PropertyChanged.Invoke(this, new PropertyChangedEventArgs(property));
        }

        void ItemAdded(InfoItemRef item)
        {
            // Localized before wrapping, the same as the items in the initial list.
            InformationItemList.Add(LocalizedInfoItemToCustomInfosItem(item));
        }

        void ItemRemoved(InfoItemRef item)
        {
            // Matches on InfoItem.Id rather than on reference, so a different InfoItemRef with the
            // same id still removes its wrapper. Only the first match is removed, and an id that
            // is not in the list changes nothing.
            var toRemove = InformationItemList.FirstOrDefault(ii => ii.InfoItemR.InfoItem.Id.Equals(item.InfoItem.Id));

            if (toRemove != null)
            {
                this.InformationItemList.Remove(toRemove);
            }
        }

        async void AddRemoveFromList()
        {
            // The query completes before the dialog is built, so the dialog opens with the full
            // list already marked.
            var model = await this.CreateTtscModel();

            ReportBasketViewModel reportBasketViewModel = new(this.wizardLayout, this.sectionItem, model, clientMefImports, this.predictionId, this.chemicalList);

            ReportBasketDialog reportBasketDialog = new ReportBasketDialog(reportBasketViewModel)
            {
                Owner = this.ownerWindow,
                WindowStartupLocation = WindowStartupLocation.CenterOwner
            };

            ActiveWindowMonitor.EnsureOwnership(reportBasketDialog);

            // ShowDialog returns a nullable bool; false or null leaves CustomInfos and the list
            // untouched.
            if (reportBasketDialog.ShowDialog() == true)
            {
                var selectedItems = reportBasketViewModel.TtscModel.GetSelectedItems().Cast<TwoTierInformationItemWrapper>();
                // The cast holds because CreateTtscModel builds the model only from
                // TwoTierInformationItemWrapper items; the new order is the order GetSelectedItems
                // returns.
                this.sectionItem.CustomInfos =
                    selectedItems.Select(t => t.InfoItemWrapper.InfoItemR).ToList();

                //ensure Custom Infos are displayed with their customized names
                this.sectionItem.CustomInfos.ForEach(InfoItemLocalization.LocalizeInfoItems);

                // Uses the non-localizing conversion because the items were localized just above.
                // The property setter raises PropertyChanged for the new collection.
                this.InformationItemList = new ObservableCollection<InformationItemWrapper>
                    (this.sectionItem.CustomInfos.Select(InfoItemToCustomInfosItem));
            }
        }

        InformationItemWrapper LocalizedInfoItemToCustomInfosItem(InfoItemRef ii)
        {
            // Localizes the reference in place, so the section item's own entry also carries the
            // localized name.
            InfoItemLocalization.LocalizeInfoItems(ii);
            return InfoItemToCustomInfosItem(ii);
        }

        InformationItemWrapper InfoItemToCustomInfosItem(InfoItemRef ii)
        {
            return new InformationItemWrapper(this.wizardLayout, this.sectionItem, ii, this.clientMefImports, this.predictionId, this.chemicalList);
        }
    }
}
