using System.Collections.Generic;
using System.Linq;
using RENDALOR.Toolbox.CS.Declarations.Wizard.Layout;
using Toolbox.General.UserData;

namespace Toolbox.Client.Declarations.Report
{
    /// <summary>
    /// The layout of a prediction report with the user data of each prediction it reports, or why there is none.
    /// </summary>
    public class ReportLayoutResult
    {
        public ReportLayoutResult(WizardLayout reportLayout, Dictionary<int, PredictionUserDataTB4> userData,
            IEnumerable<PredictionRef> predictionIds, string errorMsg)
        {
            ReportLayout = reportLayout;
            UserData = userData ?? new Dictionary<int, PredictionUserDataTB4>();
            PredictionIds = predictionIds?.ToList() ?? new List<PredictionRef>();
            ErrorMsg = errorMsg;
        }

        public WizardLayout ReportLayout { get; }

        /// <summary>
        /// Gets the user data by prediction id.
        /// </summary>
        public Dictionary<int, PredictionUserDataTB4> UserData { get; }

        public List<PredictionRef> PredictionIds { get; }

        public string ErrorMsg { get; }
    }
}
