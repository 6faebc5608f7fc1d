namespace RENDALOR.Toolbox.CS.Declarations.Reporting.Layout.Prediction
{
    /// <summary>
    /// Layout of the report of a prediction made by a QSAR.
    /// </summary>
    public class QsarPredictionReportLayoutTB4 : PredictionReportLayoutTB4
    {
    }
}
