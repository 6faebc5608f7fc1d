namespace RENDALOR.Toolbox.CS.Declarations.Reporting.Layout.DataMatrix
{
    /// <summary>
    /// Layout of the data matrix report.
    /// </summary>
    public class DataMatrixReportLayout
    {
    }
}
