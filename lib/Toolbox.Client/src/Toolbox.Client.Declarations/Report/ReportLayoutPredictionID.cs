namespace Toolbox.Client.Declarations.Report
{
    /// <summary>
    /// Identifies a prediction that a report layout reports
    /// </summary>
    public class ReportLayoutPredictionID
    {
    }
}
