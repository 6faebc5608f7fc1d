using System.Collections.Generic;
using System.IO;
using Microsoft.Win32;
using Toolbox.General.Reporting.Content;

namespace Toolbox.Shared.Reporting.File
{
    /// <summary>
    /// The files of report contents, and their saving.
    /// </summary>
    public static class ReportFileTools
    {
        /// <summary>
        /// The files of the contents: for each report its main file, then its supplementary files, grouped under the report's caption.
        /// </summary>
        public static List<ReportFile> GetReportFiles(ReportContent content)
        {
            var files = new List<ReportFile>();
            if (content == null)
            {
                return files;
            }

            foreach (var report in content.Content)
            {
                if (report.MainContent != null)
                {
                    files.Add(ToFile(report.MainContent, report.Caption));
                }

                foreach (var supplement in report.SuppContent.Values)
                {
                    files.Add(ToFile(supplement, report.Caption));
                }
            }

            return files;
        }

        /// <summary>
        /// Writes the file to its path (<see cref="ReportFile.GetFilePath"/>).
        /// </summary>
        public static void SaveSimpleFile(ReportFile file)
        {
            var path = file.GetFilePath();
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using var stream = new FileStream(path, FileMode.Create, FileAccess.Write);
            file.Content.Position = 0;
            file.Content.CopyTo(stream);
        }

        /// <summary>
        /// Whether Excel of at least the given version is installed.
        /// </summary>
        /// <param name="officeVersionMin">Lowest Office version</param>
        /// <param name="errorMsg">Key of the message that says what is wrong</param>
        public static bool CheckOfficeVersion(int officeVersionMin, out string errorMsg)
        {
            errorMsg = null;
            using var key = Registry.ClassesRoot.OpenSubKey(@"Excel.Application\CurVer");
            var currentVersion = key?.GetValue(null) as string;
            if (currentVersion == null)
            {
                errorMsg = "Excel.NotInstalled";
                return false;
            }

            if (!int.TryParse(currentVersion.Substring(currentVersion.LastIndexOf('.') + 1), out var version) || version < officeVersionMin)
            {
                errorMsg = "Excel.NotSuitableVersion";
                return false;
            }

            return true;
        }

        private static ReportFile ToFile(StreamContent content, string groupCaption)
        {
            var type = content.FileType switch
            {
                ReportSuppFileType.PDF => "PDF file",
                ReportSuppFileType.Excel => "Excel file",
                ReportSuppFileType.Word => "Word file",
                _ => $"{content.FileExtension.ToUpperInvariant()} file"
            };
            return new ReportFile(content.Content, content.ContentCaption, content.FileExtension, groupCaption, type,
                content.FileType == ReportSuppFileType.Excel);
        }
    }
}
