/*
 * Base for single-layout report wizards that also carry the client's MEF imports, handing the same
 * imports object to both import getters. Its item list splits the layout's sections by type, so
 * the data matrix chemicals section gets its own wizard item.
 */
using System.Collections.Generic;
using System.Windows;
using Toolbox.Client.Declarations.Report;
using Toolbox.Modules.Report.Wizard.Items;

namespace Toolbox.Modules.Report.Wizard.Wizards.Abstraction
{
    public abstract class SingleMefReportWizard : SingleReportWizard
    {
        /// <summary>
        /// A report wizard over the layout with the program's services; <paramref name="supportsBatchMode"/> wizards
        /// start with the item that customizes the layout.
        /// </summary>
        protected SingleMefReportWizard(Window ownerWindow,
            RENDALOR.Toolbox.CS.Declarations.Reporting.Layout.SingleReportLayout reportLayout,
            Toolbox.General.Objects.Qsars.UserData userData,
            UI.WPF.Controls.Wizard.ClientWizardImports clientImports,
            bool supportsBatchMode,
            OnWizardFinishAction onFinishAction)
            : base(ownerWindow, reportLayout, userData, supportsBatchMode, onFinishAction, null)
        {
            // The only place ClientImports is set. The cancel action passed to the base is always
            // null for these wizards.
            ClientImports = clientImports;
        }

        #region ClientReportWizard Interface implementation

        public UI.WPF.Controls.Wizard.ClientWizardImports ClientImports { get; private set; }

        public override UI.WPF.Controls.Wizard.ClientWizardImports GetClientMefImports() => ClientImports;

        /// <summary>
        /// Returns the same object as GetClientMefImports, seen through its base WizardImports
        /// type.
        /// </summary>
        public override RENDALOR.Toolbox.CS.Wizard.WizardImports GetMefImports() => ClientImports;

        #endregion


        #region Implementation of ReportWizard

        /// <summary>
        /// Replaces the base version: the optional layout item comes first, then one item per
        /// section in layout order.
        /// </summary>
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
                // Exact, case-sensitive comparison: a section of type "DataMatrix.ChemicalsData"
                // gets a DataForAnaloguesWizardItem, and every other section gets a
                // ReportSectionWizardItem.
                if (wsBase.Type == "DataMatrix.ChemicalsData")
                {
                    wizardItems.Add(new DataForAnaloguesWizardItem(wsBase, this));
                }
                else
                {
                    wizardItems.Add(new ReportSectionWizardItem(wsBase, this));
                }
            }

            // Items are appended in one call once the list is built, keeping the layout-first
            // order.
            this.Items.AddRange(wizardItems);
        }

        #endregion
    }
}
