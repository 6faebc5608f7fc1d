/*
 * Shows a checklist section item and keeps its calculator info items in step with the user's
 * ticks. The constructor binds the control to itself, so the XAML reads `CheckList` and `Title`.
 * It hands any custom info to a `CustomInfosItemViewModel`. For the calculators section type,
 * every check-state change rebuilds the calculator set of each `CalculatorsValuesInfoItem` and
 * asks the client to recompute that item.
 */
using System.Linq;
using System.Windows.Controls;
using RENDALOR.Toolbox.CS.Declarations.Reporting.InfoItems;
using RENDALOR.Toolbox.CS.Declarations.Reporting.Layout.Components;
using RENDALOR.Toolbox.CS.Declarations.Wizard.Layout.Components.SectionItemElements;
using RENDALOR.Toolbox.CS.Declarations.Wizard.Layout.Components.SectionItems;
using Toolbox.Modules.Report.Wizard.Controls.Elements;
using Toolbox.UI.WPF.Controls.Wizard.Wizards.Interfaces;

namespace Toolbox.Modules.Report.Wizard.Controls
{
    /// <summary>
    /// Interaction logic for CheckListCustomInfoItemControl.xaml
    /// </summary>
    public partial class CheckListCustomInfoItemControl : UserControl
    {
        
        private readonly WizardLayoutCheckListSectionItem _sectionItem;
        private readonly IClientWizardServices _wizardServices;

        public CheckListCustomInfoItemControl(WizardLayoutCheckListSectionItem sectionItem, IClientWizardServices wizardServices)
        {
            InitializeComponent();
            _wizardServices = wizardServices;
            _sectionItem= sectionItem;

            
            // Handlers are attached only for this section type and only when `CustomInfo` exists,
            // because the handler dereferences `_sectionItem.CustomInfo` without a null check.
            if (_sectionItem.Type==ReportLayoutSectionItemType.Ccrf_ConsistencyCheck_PhysicochemicalSimilarity_Calculators)
            {
                if (_sectionItem.CustomInfo != null)
                {
                    foreach (CheckString item in CheckList)
                    {
                        item.IsCheckedChanged += OnItemIsCheckedChanged;
                    }
                }
            }
            
            
            
            
            
            // Bindings in the XAML resolve `CheckList` and `Title` against this control.
            this.DataContext = this;

            if(sectionItem.CustomInfo!=null)
                CustomInfosContainer.DataContext = new CustomInfosItemViewModel(sectionItem.CustomInfo,wizardServices);

        }

        public System.Collections.Generic.List<CheckString> CheckList
        {
            get { return _sectionItem.CheckList; }
        }

        public string Title
        {
            get { return _sectionItem.Caption; }
        }

        /// <summary>
        /// Runs once per toggled checkbox and refreshes every calculator info item from the full
        /// set of currently checked entries, not just the toggled one.
        /// </summary>
        private void OnItemIsCheckedChanged()
        {
            var client = _wizardServices.GetClientMefImports().Client;
            var infoItemsRef = _sectionItem.CustomInfo.CustomInfos.Where(x=>x.InfoItem is CalculatorsValuesInfoItem);
            foreach (var infoItemRef in infoItemsRef)
            {
                var allitems = _sectionItem.CheckList.Where(x => x.IsChecked).Select(x => x.Text);
                // Matching is by exact caption text: if the checked entries are "A" and "B", only
                // client calculators captioned "A" or "B" are set.
                var calculators = client.Calculators.Where(x => allitems.Contains(x.Caption));
                ((CalculatorsValuesInfoItem)infoItemRef.InfoItem).SetCalculators(calculators);
                // The returned task is not awaited, so this handler returns before the update
                // finishes.
                client.UpdateInfoItemAsync(_wizardServices.GetChemicalList(), infoItemRef.InfoItem);

            }
        }
    }
}
