using System;
using System.IO;
using System.Linq;

namespace Toolbox.Shared.Reporting.File
{
    /// <summary>
    /// A file produced by a report, held in memory until it is saved or opened.
    /// </summary>
    public class ReportFile : IReportFile, IDisposable
    {
        public ReportFile(MemoryStream content, string caption, string extension)
            : this(content, caption, extension, "", $"{extension.ToUpperInvariant()} file", false)
        {
        }

        public ReportFile(MemoryStream content, string caption, string extension, string groupCaption, string type, bool checkExcelVersion)
        {
            Content = content;
            Caption = caption;
            Extension = extension;
            GroupCaption = groupCaption ?? "";
            Type = type;
            CheckExcelVersion = checkExcelVersion;
        }

        public string Caption { get; }

        public string Extension { get; }

        /// <summary>
        /// Gets the caption of the report the file belongs to.
        /// </summary>
        public string GroupCaption { get; }

        /// <summary>
        /// Gets the kind of the file, as file dialogs name it (e.g. "PDF file").
        /// </summary>
        public string Type { get; }

        public MemoryStream Content { get; }

        /// <summary>
        /// Gets a value indicating whether the file needs a version of Excel to be opened.
        /// </summary>
        public bool CheckExcelVersion { get; }

        /// <summary>
        /// Gets the lowest Office version that opens the file (12: Office 2007, the first with .xlsx).
        /// </summary>
        public int MinimumVersion => 12;

        /// <summary>
        /// The file's place in the temporary folder of the reports.
        /// </summary>
        public string GetFilePath()
        {
            var name = new string(Caption.Select(c => Path.GetInvalidFileNameChars().Contains(c) ? '_' : c).ToArray());
            return Path.Combine(Path.GetTempPath(), "Toolbox reports", $"{name}.{Extension}");
        }

        public void Dispose()
        {
            Content?.Dispose();
        }
    }
}
