using System.IO;

namespace Toolbox.Shared.Reporting.File
{
    /// <summary>
    /// A file produced by a report.
    /// </summary>
    public interface IReportFile
    {
        /// <summary>
        /// Gets the name of the file, without extension.
        /// </summary>
        string Caption { get; }

        /// <summary>
        /// Gets the extension of the file, without the dot.
        /// </summary>
        string Extension { get; }

        MemoryStream Content { get; }

        /// <summary>
        /// Where the file is saved to be opened.
        /// </summary>
        string GetFilePath();
    }
}
