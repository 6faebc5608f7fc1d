/*
 * Carries one report's SingleReportWizardResult and its index as a wizard item. It adds nothing to
 * the wizard result: FillWizardResult ignores its argument and returns null, and GroupName is
 * always empty.
 */
using RENDALOR.UI.WPF.Wizard.Interfaces;

namespace Toolbox.Modules.Report.Wizard.Items
{
    public class ParentWizardItem : IWizardItem
    {
        #region Constructors

        public ParentWizardItem(SingleReportWizardResult singleReportResult, int reportIndex)
        {
            SingleReportResult = singleReportResult;
            ReportIndex = reportIndex;
        }
        #endregion

        #region Read-Only Properties
        public SingleReportWizardResult SingleReportResult { get; }
        public int ReportIndex { get; }

        #endregion

        #region Public Methods
        public string FillWizardResult(object wizardResult)
        {
            return null;
        }
        #endregion

        #region Read-Only Properties
        public string GroupName { get; } = "";
        #endregion
    }
}
