namespace RENDALOR.Toolbox.CS.Declarations.Reporting.Layout
{
    /// <summary>
    /// Layout of the QSAR model reporting format (QMRF) report of a QSAR.
    /// </summary>
    public class QmrfReportLayout : SingleReportLayout
    {
    }
}
