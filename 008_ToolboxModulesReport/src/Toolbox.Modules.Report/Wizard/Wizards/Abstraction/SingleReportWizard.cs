/*
 * Base for report wizards built on a single report layout. It wraps the layout and user data in a
 * SingleReportWizardResult at construction, exposes that object as Result, and fills the wizard's
 * items from the layout's sections.
 */
using RENDALOR.UI.WPF.Wizard.ListWizard;
using ListWizard = RENDALOR.UI.WPF.Wizard.ListWizard;
using System.Collections.Generic;
using System.Windows;
using Toolbox.General.Objects.Qsars;
using Toolbox.Modules.Report.Wizard.Items;

namespace Toolbox.Modules.Report.Wizard.Wizards.Abstraction
{
    public abstract class SingleReportWizard : ReportWizard<SingleReportWizardResult>
    {

        #region Constructor

        /// <summary>
        /// Created once in the constructor and returned by Result, so the wizard items and the
        /// caller work on the same result object.
        /// </summary>
        protected SingleReportWizardResult _result;
        /// <summary>
        /// When true, a ReportLayoutWizardItem is placed before the section items.
        /// </summary>
        protected readonly bool _hasLayoutItem;

        protected SingleReportWizard(Window ownerWindow,
            RENDALOR.Toolbox.CS.Declarations.Reporting.Layout.SingleReportLayout reportLayout,
            UserData userData,
            bool hasLayoutItem,
            ListWizard.Wizard<SingleReportWizardResult>.OnWizardFinishAction onFinishAction,
            ListWizard.Wizard<SingleReportWizardResult>.CancelFinishAction cancelFinishActions) : 
            base(ownerWindow, onFinishAction, cancelFinishActions)
        {
            _hasLayoutItem = hasLayoutItem;
            _result = new SingleReportWizardResult(reportLayout, userData);
        }

        public override SingleReportWizardResult Result => this._result;

        #endregion



        #region Implementation of ReportWizard

        /// <summary>
        /// Every section becomes a ReportSectionWizardItem whatever its type, in the order the
        /// layout lists them.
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
                wizardItems.Add(new ReportSectionWizardItem(wsBase, this));
            }

            // The new items are appended after any items already present.
            this.Items.AddRange(wizardItems);
        }

        #endregion


    }
}
