/*
 * Holds one wizard result per mixture component, keyed by object id, built from a composite
 * mixture report layout and per-id prediction user data. The constructor stores the layout and an
 * upcast copy of all user data. It then adds an entry only for each id that has a single report
 * with the same ObjectId in the layout.
 */
#nullable disable
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using RENDALOR.Toolbox.CS.Declarations.Reporting.Layout.Prediction;
using Toolbox.General.Objects.Qsars;
using Toolbox.General.UserData;

namespace Toolbox.Modules.Report.Wizard
{
  /// <summary>
  /// Mixture report wizard result
  /// </summary>
  [System.Serializable]
  public class MixtureReportWizardResult : Dictionary<int, SingleReportWizardResult>
  {
    #region Readonly & Static Fields

    public readonly MixtureCompositePredictionReportLayoutTB4 CompositeReportLayout;
    public readonly Dictionary<int, UserData> PredictionsUserData;

    #endregion

    #region Constructor

    public MixtureReportWizardResult
    (
      MixtureCompositePredictionReportLayoutTB4 reportLayout,
      Dictionary<int, PredictionUserDataTB4> predictionsUserData
    )
    {
      CompositeReportLayout = reportLayout;
      // Every id is kept here, including ids that get no single report entry below.
      PredictionsUserData = predictionsUserData.ToDictionary(kvp => kvp.Key, kvp => kvp.Value as UserData);

      foreach (var item in predictionsUserData)
      {
        // Ids without a matching single report are skipped, and if several reports share an
        // ObjectId the first one is used.
        if (reportLayout.SingleReports.FirstOrDefault(l => l.ObjectId == item.Key) is { } singleReport)
          Add(item.Key, new SingleReportWizardResult(singleReport, item.Value));
      }
    }

    /// <summary>
    /// Lets the Dictionary base restore its entries during deserialization.
    /// </summary>
    protected MixtureReportWizardResult(SerializationInfo info, StreamingContext context)
      : base(info, context)
    {
    }

    #endregion
  }
}
