namespace Toolbox.Shared.Reporting.File
{
    public class ReportFile : IReportFile
    {
    }
}
