namespace RENDALOR.Toolbox.CS.Declarations.Reporting.Layout
{
    /// <summary>
    /// Layout of the category definition report.
    /// </summary>
    public class CcrfReportLayoutTB4 : SingleReportLayout
    {
    }
}
