/*
 * Holds the table that pairs each wizard layout section item type with the WPF control type that
 * displays it. The static constructor fills it the first time the class is used.
 */
using RENDALOR.Toolbox.CS.Declarations.Reporting.Layout.Components.SectionItem;
using RENDALOR.Toolbox.CS.Declarations.Wizard.Layout.Components.SectionItems;
using RENDALOR.Toolbox.CS.Declarations.Wizard.Layout.RAAF;
using System.Collections.Generic;
using System.Windows;
using Toolbox.Modules.Report.Wizard.Controls;
using Toolbox.Modules.Report.Wizard.ItemViews;

namespace Toolbox.Modules.Report.Wizard.Registry
{
    public static class Report4WizardControlsRegistry
    {
        /// <summary>
        /// Keys are matched by exact Type, so a subclass of a listed section item finds no entry.
        /// The two custom-info section types share one control.
        /// </summary>
        public static Dictionary<System.Type, System.Type> SectionItemControlTypePairs { get; private set; }

        static Report4WizardControlsRegistry()
        {
            RegisterInToolboxWizardRegistry();
        }

        public static void RegisterInToolboxWizardRegistry()
        {

            // Each call builds a new dictionary and replaces the old one, so entries added to the
            // previous instance are lost.
            SectionItemControlTypePairs = new Dictionary<System.Type, System.Type>{
                    {typeof(WizardLayoutUserTextSectionItem), typeof(ReportUserTextItemWizardControl) },
                    {typeof(WizardLayoutCheckListSectionItem),typeof(CheckListCustomInfoItemControl) },
                    {typeof(WizardLayoutExperDataSelectionSectionItem),typeof(ExpDataCheckListCustomInfoWizardItemControl) },
                    {typeof(WizardLayoutProfilersRelevancySectionItem), typeof(ProfileRelevanciesCustomInfoWizardItemControl) },
                    {typeof(WizardLayoutCustomInfosSectionItem),typeof(CustomInfosWizardItemControl) },
                    {typeof(RaafLayoutCustomInfosSectionItem),typeof(CustomInfosWizardItemControl) },
                    {typeof(ReportLayoutCategorySummaryTextSectionItem), typeof(OptionalTextControl) }
                };
        }
    }
}
