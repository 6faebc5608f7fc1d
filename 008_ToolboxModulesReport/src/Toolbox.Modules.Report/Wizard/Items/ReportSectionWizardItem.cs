/*
 * Wizard item for a report section that builds its controls from a registry keyed by section item
 * type and adds user data to the report result. Types without a registry entry get the base
 * class's control. User data is filled only after the base class has processed the result without
 * error.
 */
using RENDALOR.Toolbox.CS.Declarations.Wizard.Layout.Components;
using RENDALOR.Toolbox.CS.Declarations.Wizard.Layout.Components.Sections;
using System;
using System.Windows.Controls;
using Toolbox.Modules.Report.Wizard.Registry;
using Toolbox.Shared.Wizard;
using Toolbox.UI.WPF.Controls.Wizard.Wizards.Interfaces;

namespace Toolbox.Modules.Report.Wizard.Items
{
    public class ReportSectionWizardItem : ClientSectionWizardItem
    {
        public ReportSectionWizardItem(WizardLayoutBaseSection section, IClientWizardServices wizardServices)
            : base(section, wizardServices)
        { }

        protected override Control InitializeControl(WizardLayoutSectionItem sectionItem)
        {
            if (Report4WizardControlsRegistry.SectionItemControlTypePairs.ContainsKey(sectionItem.GetType()))
            {
                // The registered control type needs a public constructor taking the section item
                // and ClientWizardSercices in that order, or Activator fails at run time.
                return (Control)Activator.CreateInstance(
                    Report4WizardControlsRegistry.SectionItemControlTypePairs[sectionItem.GetType()],
                    sectionItem, ClientWizardSercices);
            }
            else
            {
                return base.InitializeControl(sectionItem);
            }
        }

        public override string FillWizardResult(object wizardResult)
        {
            // pre-processing on superclass
            var error = base.FillWizardResult(wizardResult);
            if (!string.IsNullOrEmpty(error))
            {
                return error;
            }

            // fill user-data section
            var reportResult = (SingleReportWizardResult)wizardResult;

            var userData = reportResult.UserData;
            if (userData != null)
            {
                this.FillUserDataFromItems(userData); // fill user-specified result items
            }

            // Null signals success; a non-empty string from the base is passed up as the error
            // instead.
            return null;
        }
    }

}
