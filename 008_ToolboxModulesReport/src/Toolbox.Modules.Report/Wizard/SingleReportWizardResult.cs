/*
 * Pairs a single report's layout with its user data. The constructor assigns both through the
 * properties, and the properties read and write the backing fields with no checks.
 */
#nullable disable
using RENDALOR.Toolbox.CS.Declarations.Reporting.Layout;
using RENDALOR.Toolbox.CS.Declarations.Reporting.Layout.Prediction;
using Toolbox.General.Objects.Qsars;

namespace Toolbox.Modules.Report.Wizard
{
  /// <summary>
  /// Single report wizard result
  /// </summary>
  public class SingleReportWizardResult
  {
    #region Fields

    private SingleReportLayout _reportLayout;
    private UserData _userData;

    #endregion

    #region Properties

    public SingleReportLayout ReportLayout
    {
      get => _reportLayout;
      set => _reportLayout = value;
    }

    public UserData UserData
    {
      get => _userData;
      set => _userData = value;
    }

    #endregion

    #region Constructor

    /// <summary>
    /// Neither argument is validated, so a null layout or null user data is stored as given.
    /// </summary>
    public SingleReportWizardResult(SingleReportLayout reportLayout, UserData userData)
    {
      ReportLayout = reportLayout;
      UserData = userData;
    }

    #endregion
  }
}
