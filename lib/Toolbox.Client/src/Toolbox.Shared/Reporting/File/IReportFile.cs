namespace Toolbox.Shared.Reporting.File
{
    /// <summary>
    /// A file produced by a report
    /// </summary>
    public interface IReportFile
    {
    }
}
