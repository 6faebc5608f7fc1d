/*
 * Shows an experimental-data selection section as a list of selectable designations, with its
 * custom info items alongside. Each designation from the section item is wrapped in a
 * `WizardDesignationSelection` for binding, and the control is its own data context for
 * `WizardDesignationSelections` and `HeaderText`. For three consistency-check section types with
 * custom info, any selection change pushes the selected designations into every
 * `ParametersValuesInfoItem`. It then asks the client to update that item for the current chemical
 * list.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using RENDALOR.Toolbox.CS.Declarations.Reporting.InfoItems;
using RENDALOR.Toolbox.CS.Declarations.Reporting.Layout.Components;
using RENDALOR.Toolbox.CS.Declarations.Wizard.Layout.Components.SectionItems;
using Toolbox.Modules.Report.Wizard.Controls.Elements;
using Toolbox.UI.WPF.Controls.Wizard.Controls.Elements;
using Toolbox.UI.WPF.Controls.Wizard.Wizards.Interfaces;

namespace Toolbox.Modules.Report.Wizard.Controls
{
    /// <summary>
    /// Interaction logic for ExpDataCheckListCustomInfoWizardItemControl.xaml
    /// </summary>
    public partial class ExpDataCheckListCustomInfoWizardItemControl : UserControl
    {
        
        private readonly WizardLayoutExperDataSelectionSectionItem _sectionItem;
        private readonly IClientWizardServices _wizardServices;
        private readonly List<WizardDesignationSelection> _designationSelections;
        private readonly string _headerText;

        public ExpDataCheckListCustomInfoWizardItemControl(WizardLayoutExperDataSelectionSectionItem sectionItem, IClientWizardServices wizardServices)
        {
            InitializeComponent();
            _sectionItem= sectionItem;
            _wizardServices= wizardServices;

            DataContext = this;

            _headerText = sectionItem.Caption;

            // The wrapper list is built once here, so designations added to the section item later
            // do not appear in the control.
            _designationSelections = sectionItem.Designations.Select(d => new WizardDesignationSelection(d)).ToList();
            
            if (sectionItem.CustomInfo != null)
            {
                // The custom info view model and the selection handlers are set up only for these
                // three types. For any other type, the custom info container keeps no view model
                // of its own, and selection changes update nothing.
                if (sectionItem.Type == ReportLayoutSectionItemType.Ccrf_ConsistencyCheck_PhysicochemicalSimilarity_ExperData
                    ||sectionItem.Type==ReportLayoutSectionItemType.Ccrf_ConsistencyCheck_SupportingEndpoints_List
                    ||sectionItem.Type==ReportLayoutSectionItemType.Ccrf_ConsistencyCheck_TargetEndpoint)
                {

                    CustomInfoContainer.DataContext = new CustomInfosItemViewModel(sectionItem.CustomInfo, wizardServices);

                    foreach (var designation in WizardDesignationSelections)
                    {
                        designation.IsSelectedChanged += OnDesignationIsSelectedChanged;
                    }
                }                
            }
        }

        public List<WizardDesignationSelection> WizardDesignationSelections
        {
            get { return _designationSelections; }
        }

        public string HeaderText
        {
            get { return _headerText; }
        }

        /// <summary>
        /// Every parameters info item is reset to the complete current selection, so the order in
        /// which designations are toggled does not matter.
        /// </summary>
        private void OnDesignationIsSelectedChanged()
        {
            var infoItemsRef = _sectionItem.CustomInfo.CustomInfos.Where(x=>x.InfoItem is ParametersValuesInfoItem);
            foreach (var infoItemRef in infoItemsRef)
            {
                // Selection state is read from the section item's own designations, not from the
                // `WizardDesignationSelection` wrappers that raised the event.
                var selectedDesignations = _sectionItem.Designations.Where(x => x.IsSelected).Select(x => x.Designation);

                ((ParametersValuesInfoItem)infoItemRef.InfoItem).SetSelectedHangPaths(selectedDesignations);

                // Each info item is sent to the client separately, and the call is not awaited.
                _wizardServices.GetClientMefImports().Client.UpdateInfoItemAsync(_wizardServices.GetChemicalList(), infoItemRef.InfoItem);

            }
        }
    }
}
