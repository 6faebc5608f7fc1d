namespace RENDALOR.Toolbox.CS.Declarations.Reporting.Layout
{
    /// <summary>
    /// Layout of the QMRF report of a QSAR.
    /// </summary>
    public class QmrfReportLayout
    {
    }
}
