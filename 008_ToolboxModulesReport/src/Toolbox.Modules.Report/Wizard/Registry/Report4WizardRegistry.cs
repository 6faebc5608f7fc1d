/*
 * Registers this module's report wizards with the shared WizardRegistry, together with the wizard
 * item types and the views that display them. Everything happens in the static constructor: the
 * name fields are set first and are then used as registration keys. Calling the empty
 * InitializationHandle makes that initializer run before any wizard is looked up by name.
 */
using System.Windows;
using Toolbox.Modules.Report.Wizard.Items;
using Toolbox.Modules.Report.Wizard.ItemViews;
using Toolbox.Modules.Report.Wizard.Wizards;

namespace Toolbox.Modules.Report.Wizard.Registry
{
    public static class Report4WizardRegistry
    {
        /// <summary>
        /// Registry key for the mixture report wizard. This and the other name fields are assigned
        /// only in the static constructor.
        /// </summary>
        public static readonly string MixtureReportName;

        public static readonly string Report4PredictionName;

        public static readonly string ReportQmrfName;

        public static readonly string ReportCcrfName;

        public static readonly string ReportDataMatrixName;

        static Report4WizardRegistry()
        {
            //reports
            MixtureReportName = "MixtureReport";

            Report4PredictionName = "Report4ForPrediction";

            ReportQmrfName = "ReportQMRF";

            ReportCcrfName = "ReportChemicalCategory";

            ReportDataMatrixName = "ReportDataMatrix";

            // Must come after the assignments above, because registration reads these fields. Run
            // earlier, it would register the wizards under null names.
            RegisterWithParent();
        }

        /// <summary>
        /// Has no body; calling it triggers the static constructor, so all registrations have run
        /// once before the first call returns.
        /// </summary>
        public static void InitializationHandle() { }

        /// <summary>
        /// For each report, this registers the wizard type under its name and then the item-to-view
        /// pairs for that name. The item sets differ per report: only the mixture report gets
        /// ParentWizardItem, and the data matrix report gets DataForAnaloguesWizardItem alone.
        /// </summary>
        private static void RegisterWithParent()
        {

            #region Mixture Report

            //Wizard
            RENDALOR.UI.WPF.Wizard.Registry.WizardRegistry.RegisterWizard(Report4WizardRegistry.MixtureReportName, typeof(MixtureReportWizard));

            //parent item
            RENDALOR.UI.WPF.Wizard.Registry.WizardRegistry.RegisterWizardItemTypes(Report4WizardRegistry.MixtureReportName, typeof(ParentWizardItem), typeof(ParentWizardItemView));

            RENDALOR.UI.WPF.Wizard.Registry.WizardRegistry.RegisterWizardItemTypes(Report4WizardRegistry.MixtureReportName, typeof(ReportLayoutWizardItem), typeof(ReportLayoutWizardItemView));

            // Static and dynamic layout items are both shown with ReportLayoutWizardItemView.
            RENDALOR.UI.WPF.Wizard.Registry.WizardRegistry.RegisterWizardItemTypes(Report4WizardRegistry.MixtureReportName, typeof(ReportDynamicLayoutWizardItem), typeof(ReportLayoutWizardItemView));


            // Section items use the shared SectionWizardItemView from the toolbox wizard library
            // instead of a view from this module.
            RENDALOR.UI.WPF.Wizard.Registry.WizardRegistry.RegisterWizardItemTypes(Report4WizardRegistry.MixtureReportName, typeof(ReportSectionWizardItem), typeof(RENDALOR.Toolbox.CS.Wizard.ItemViews.SectionWizardItemView));

            RENDALOR.UI.WPF.Wizard.Registry.WizardRegistry.RegisterWizardItemTypes(Report4WizardRegistry.MixtureReportName, typeof(DataForAnaloguesWizardItem), typeof(DataForAnaloguesWizardItemView));

            #endregion

            #region Prediction Report

            //Wizard
            RENDALOR.UI.WPF.Wizard.Registry.WizardRegistry.RegisterWizard(Report4WizardRegistry.Report4PredictionName, typeof(PredictionReport4Wizard));

            RENDALOR.UI.WPF.Wizard.Registry.WizardRegistry.RegisterWizardItemTypes(Report4WizardRegistry.Report4PredictionName, typeof(ReportLayoutWizardItem), typeof(ReportLayoutWizardItemView));

            RENDALOR.UI.WPF.Wizard.Registry.WizardRegistry.RegisterWizardItemTypes(Report4WizardRegistry.Report4PredictionName, typeof(ReportDynamicLayoutWizardItem), typeof(ReportLayoutWizardItemView));

            RENDALOR.UI.WPF.Wizard.Registry.WizardRegistry.RegisterWizardItemTypes(Report4WizardRegistry.Report4PredictionName, typeof(ReportSectionWizardItem), typeof(RENDALOR.Toolbox.CS.Wizard.ItemViews.SectionWizardItemView));

            RENDALOR.UI.WPF.Wizard.Registry.WizardRegistry.RegisterWizardItemTypes(Report4WizardRegistry.Report4PredictionName, typeof(DataForAnaloguesWizardItem), typeof(DataForAnaloguesWizardItemView));

            #endregion

            #region CCRF Report

            //Wizard
            RENDALOR.UI.WPF.Wizard.Registry.WizardRegistry.RegisterWizard(Report4WizardRegistry.ReportCcrfName, typeof(CcrfReport4Wizard));

            // The CCRF and QMRF wizards register no ReportDynamicLayoutWizardItem, so under these
            // names only the static layout item has a view.
            RENDALOR.UI.WPF.Wizard.Registry.WizardRegistry.RegisterWizardItemTypes(Report4WizardRegistry.ReportCcrfName, typeof(ReportLayoutWizardItem), typeof(ReportLayoutWizardItemView));

            RENDALOR.UI.WPF.Wizard.Registry.WizardRegistry.RegisterWizardItemTypes(Report4WizardRegistry.ReportCcrfName, typeof(ReportSectionWizardItem), typeof(RENDALOR.Toolbox.CS.Wizard.ItemViews.SectionWizardItemView));

            RENDALOR.UI.WPF.Wizard.Registry.WizardRegistry.RegisterWizardItemTypes(Report4WizardRegistry.ReportCcrfName, typeof(DataForAnaloguesWizardItem), typeof(DataForAnaloguesWizardItemView));

            #endregion

            #region QMRF3 Report

            //Wizard
            RENDALOR.UI.WPF.Wizard.Registry.WizardRegistry.RegisterWizard(Report4WizardRegistry.ReportQmrfName, typeof(QmrfReport3Wizard));

            RENDALOR.UI.WPF.Wizard.Registry.WizardRegistry.RegisterWizardItemTypes(Report4WizardRegistry.ReportQmrfName, typeof(ReportLayoutWizardItem), typeof(ReportLayoutWizardItemView));

            RENDALOR.UI.WPF.Wizard.Registry.WizardRegistry.RegisterWizardItemTypes(Report4WizardRegistry.ReportQmrfName, typeof(ReportSectionWizardItem), typeof(RENDALOR.Toolbox.CS.Wizard.ItemViews.SectionWizardItemView));

            RENDALOR.UI.WPF.Wizard.Registry.WizardRegistry.RegisterWizardItemTypes(Report4WizardRegistry.ReportQmrfName, typeof(DataForAnaloguesWizardItem), typeof(DataForAnaloguesWizardItemView));

            #endregion

            #region DataMatrix Report

            //Wizard
            RENDALOR.UI.WPF.Wizard.Registry.WizardRegistry.RegisterWizard(Report4WizardRegistry.ReportDataMatrixName, typeof(DataMatrixReportWizard));

            // Only data-for-analogues items get a view under the data matrix name.
            RENDALOR.UI.WPF.Wizard.Registry.WizardRegistry.RegisterWizardItemTypes(Report4WizardRegistry.ReportDataMatrixName, typeof(DataForAnaloguesWizardItem), typeof(DataForAnaloguesWizardItemView));

            #endregion
        }
    }

}
