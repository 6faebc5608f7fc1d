/*
 * Backs the report basket by holding the two-tier selection of information items for one
 * custom-infos section. It lets the user delete user-created items or create new ones from the
 * available producers. Both actions work on the prediction's chemical list when a prediction ID is
 * given, and otherwise on the list passed in. After each change the selection model is rebuilt
 * from scratch and assigned to TtscModel, whose change notification makes the bound control
 * reload. The imports bundle supplies the dialogs, the edit service that removes and produces
 * items, and the content service for producer icons.
 */
using RENDALOR.Localization;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.Wizard.InfoItems;
using RENDALOR.UI.WPF.Tools.Commands;
using Microsoft.Win32;
using Prism.Mvvm;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Toolbox.Client.Declarations;
using Toolbox.Client.Declarations.Report;
using Toolbox.Docking.Client.Services;
using Toolbox.Infrastructure.TTSC;
using Toolbox.Modules.Report.Wizard.Controls.Elements;
using Toolbox.Modules.Report.Wizard.Dialogs.Elements;
using Toolbox.Modules.Report.Wizard.Localization;
using Toolbox.UI.WPF.Controls.Wizard;

namespace Toolbox.Modules.Report.Wizard.Dialogs.ViewModels
{
    public class ReportBasketViewModel : INotifyPropertyChanged
    {
        private readonly IChemicalList _chemList;
        private readonly ReportLayoutPredictionID _predictionID;
        private readonly ClientWizardImports _imports;
        private RENDALOR.Toolbox.CS.Declarations.Wizard.Layout.WizardLayout _layout;
        private RENDALOR.Toolbox.CS.Declarations.Wizard.Layout.Components.SectionItems.WizardLayoutCustomInfosSectionItem _sectionItem;

        public ReportBasketViewModel(
            RENDALOR.Toolbox.CS.Declarations.Wizard.Layout.WizardLayout layout,
            RENDALOR.Toolbox.CS.Declarations.Wizard.Layout.Components.SectionItems.WizardLayoutCustomInfosSectionItem sectionItem,
            ITwoTierSelection ttscModel,
            ClientWizardImports imports, 
            ReportLayoutPredictionID predictionId, 
            IChemicalList chemList)
        {
            _layout = layout;
            _sectionItem = sectionItem;
            _imports = imports;
            _ttscModel = ttscModel;
            _predictionID = predictionId;
            // When a prediction ID is given, its chemical's list wins and the chemList argument is
            // ignored.
            _chemList = predictionId is null ? chemList : predictionId.Chemical.List;
        }

        #region [ ------------------------------------ Properties ------------------------------------- ]

        private ITwoTierSelection _ttscModel;

        public ITwoTierSelection TtscModel
        {
            get { return _ttscModel; }
            set
            {
                _ttscModel = value;
                this.OnPropertyChanged("TtscModel");
            }
        }

        #endregion [ ------------------------------------ Properties ------------------------------------- ]

        #region [ -------------------------------------- DeleteItem ------------------------------------- ] 

        public async Task<bool> DeleteItemFromBasket(InfoItemRef infoItemRef)
        {
            // Same choice as in the constructor, made again at call time.
            IChemicalList chemList = _predictionID is null ? _chemList : _predictionID.Chemical.List;

            if (_imports.DialogService.Confirm(
                Toolbox.Modules.Report.Properties.Lang.ResourceManager.Translate("DeleteFromBasketConfirm"),
                Toolbox.Modules.Report.Properties.Lang.ResourceManager.Translate("Message.Delete")))
            {
                await _imports.InformationItemEditService.RemoveInfoItem(chemList, infoItemRef.InfoItem);


                // Every basket item is cast to TwoTierInformationItemWrapper. Items are matched by
                // info item Id, so every entry with the deleted Id is dropped, not just the one
                // clicked.
                var newItems = TtscModel.GetItems()
                    .Where(
                    i => !((TwoTierInformationItemWrapper)i).InfoItemWrapper.InfoItemR.InfoItem.Id.Equals(infoItemRef.InfoItem.Id));
                // Assigning a new model instead of editing the old one raises PropertyChanged,
                // which is how the dialog learns of the change.
                TtscModel = ReportWizardTools.CreateTtscModel(newItems.ToList(), true, "Domain");

                _imports.DialogService.ShowMessage(
                    Toolbox.Modules.Report.Properties.Lang.ResourceManager.Translate("ItemDeleteSuccess"),
                    Toolbox.Modules.Report.Properties.Lang.ResourceManager.Translate("Message.Delete"));
                return true;
            }
            else
            {
                // Returns false when the user declines, and nothing is removed.
                return false;
            }
        }

        /// <summary>
        /// Only items created by the user may be deleted; this guards the Delete menu entry.
        /// </summary>
        public bool CanDeleteItemFromBasket(InfoItemRef infoItemRef)
        {
            return infoItemRef.InfoItem.IsUserCreated;
        }

        #endregion [ ------------------------------------ DeleteItem ------------------------------------- ]

        #region [ ------------------------------------ CreateNew -------------------------------------- ]

        public ICommand CreateNewCommand
        {
            get
            {
                // Created on first read and reused afterwards, so bindings always get the same
                // command.
                if (_createNewCommand is null)
                {
                    _createNewCommand = new ActionCommand(CreateNewImpl);
                }
                return _createNewCommand;
            }
        }

        private ICommand _createNewCommand;

        /// <summary>
        /// Starting with an empty handler means Invoke never meets a null event, even with no
        /// subscribers.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = (a, b) => { };

        private void  OnPropertyChanged([CallerMemberName] string property = "")
        {
            PropertyChanged.Invoke(this, new PropertyChangedEventArgs(property));
        }

        /// <summary>
        /// Runs from the Create New button. The user picks a producer in a modal dialog, the edit
        /// service produces the item for the chemical list, and the new item is appended to the
        /// basket.
        /// </summary>
        private async void CreateNewImpl()
        {
            IChemicalList chemList = _predictionID is null ? _chemList : _predictionID.Chemical.List;

            // Each producer from the edit service is wrapped by the TwoTierInfoItemProducerWrapper
            // method below, which attaches the content service for icons.
            var createNewViewModel = new CreateNewInfoItemViewModel(ReportWizardTools.CreateTtscModel(
                                            _imports.InformationItemEditService.AllInfoProducers.Select(TwoTierInfoItemProducerWrapper).Cast<TwoTierSelectionExtendedItem>().ToList(), false, "Domain"));

            // Create new
            var dialog = new CreateNewInfoItemDialog(createNewViewModel);
            bool? dialogResult = _imports.DialogService.ShowDialog(dialog, WindowStartupLocation.CenterOwner);

            // Nothing happens on Cancel, on a null dialog result, or when OK is pressed with no
            // item selected.
            if ((dialogResult ?? false) == true && !(createNewViewModel.TtscModel.SelectedItem is null))
            {
                TwoTierInfoItemProducerWrapper selected = (TwoTierInfoItemProducerWrapper)createNewViewModel.TtscModel.SelectedItem;

                var producedInfo = await _imports.InformationItemEditService.ProduceInfoItem(selected.InfoItemProducer, chemList);

                // A null result from the producer adds nothing to the basket.
                if (producedInfo is not null)
                {
                    // The reference pairs the produced item with the Id of the chemical list it
                    // was produced for.
                    var infoItemRef = new InfoItemRef(producedInfo, chemList.Id);
                    var wrapper = new InformationItemWrapper(_layout, _sectionItem, infoItemRef, _imports, _predictionID, chemList);

                    // To TTSC
                    var ttscItems = TtscModel.GetItems();
                    // All items, not just the new one, are localized again before the model is
                    // rebuilt with the same flag and grouping as after a deletion.
                    ttscItems.Add(new TwoTierInformationItemWrapper(wrapper, true));
                    InfoItemLocalization.LocalizeInfoItems(ttscItems);

                    TtscModel = ReportWizardTools.CreateTtscModel(ttscItems, true, "Domain");
                }
            }
        }

        #endregion [ -------------------------------------- CreateNew -------------------------------------- ]

        #region [ ------------------------------------- ConvertTTSC ------------------------------------- ]

        /// <summary>
        /// Method group used by Select; it shares its name with the wrapper type it builds.
        /// </summary>
        private TwoTierInfoItemProducerWrapper TwoTierInfoItemProducerWrapper(IToolboxInfoItemProducer producer)
        {
            return new TwoTierInfoItemProducerWrapper(producer, _imports.ContentService);
        }

        #endregion [ ------------------------------------ ConvertTTSC ------------------------------------- ] 
    }
}
