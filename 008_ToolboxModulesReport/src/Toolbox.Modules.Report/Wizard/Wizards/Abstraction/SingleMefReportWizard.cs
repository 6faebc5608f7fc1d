using System.Collections.Generic;
using System.Windows;
using Toolbox.Client.Declarations.Report;
using Toolbox.Modules.Report.Wizard.Items;

namespace Toolbox.Modules.Report.Wizard.Wizards.Abstraction
{
    public abstract class SingleMefReportWizard : SingleReportWizard
    {

        #region ClientReportWizard Interface implementation

        public UI.WPF.Controls.Wizard.ClientWizardImports ClientImports { get; private set; }

        public override UI.WPF.Controls.Wizard.ClientWizardImports GetClientMefImports() => ClientImports;

        public override RENDALOR.Toolbox.CS.Wizard.WizardImports GetMefImports() => ClientImports;

        #endregion


        #region Implementation of ReportWizard

        public override void AddReportItems()
        {
            //based on mode, we need a different implementation
            List<RENDALOR.UI.WPF.Wizard.Interfaces.IWizardItem> wizardItems = new List<RENDALOR.UI.WPF.Wizard.Interfaces.IWizardItem>();
            if (this._hasLayoutItem)
            {
                wizardItems.Add(new ReportLayoutWizardItem(this._result.ReportLayout, this));
            }

            foreach (RENDALOR.Toolbox.CS.Declarations.Wizard.Layout.Components.Sections.WizardLayoutBaseSection wsBase in _result.ReportLayout.Sections)
            {
                if (wsBase.Type == "DataMatrix.ChemicalsData")
                {
                    wizardItems.Add(new DataForAnaloguesWizardItem(wsBase, this));
                }
                else
                {
                    wizardItems.Add(new ReportSectionWizardItem(wsBase, this));
                }
            }

            this.Items.AddRange(wizardItems);
        }

        #endregion
    }
}
