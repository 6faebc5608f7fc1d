using System.IO;

namespace Toolbox.Shared.Reporting.File
{
    /// <summary>
    /// A file produced by a report
    /// </summary>
    public interface IReportFile
    {
        /// <summary>
        /// Name of the file, without extension
        /// </summary>
        string Caption { get; }

        /// <summary>
        /// Extension of the file, without the dot
        /// </summary>
        string Extension { get; }

        MemoryStream Content { get; }

        /// <summary>
        /// Where the file is saved to be opened
        /// </summary>
        string GetFilePath();
    }
}
