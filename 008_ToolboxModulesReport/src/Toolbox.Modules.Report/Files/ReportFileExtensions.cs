using System.Diagnostics;
using System.Windows;
using RENDALOR.Localization;
using Toolbox.Docking.Client.Services;
using Toolbox.Infrastructure.Services;
using Toolbox.Modules.Report.Properties;
using Toolbox.Shared.Reporting.File;

namespace Toolbox.Modules.Report.Files
{
	/// <summary>
	/// Extension methods for temporary report files
	/// </summary>
	public static class ReportFileExtensions
	{
		/// <summary>
		/// Saves and opens a report file
		/// </summary>
		/// <param name="file">Report file to open</param>
		public static void OpenSimpleFile(ReportFile file)
		{
			// The file is saved first so the path handed to the shell exists.
			ReportFileTools.SaveSimpleFile(file);
			new Process
			{
				// With UseShellExecute the operating system opens the file in the program
				// registered for its extension.
				StartInfo = new ProcessStartInfo(file.GetFilePath())
				{
					UseShellExecute = true
				}
			}.Start();
		}

		/// <summary>
		/// Checks for a suitable Excel version
		/// </summary>
		/// <param name="officeVersionMin">Minimum office version</param>
		/// <param name="dlgService">Dialog service</param>
		/// <returns>True if a suitable Excel version is present</returns>
		public static bool CheckExcelFile(int officeVersionMin, IDialogService dlgService)
		{
			// errorMsg is a resource key, which is why it is translated before display.
			var isExcelSuitable = ReportFileTools.CheckOfficeVersion(officeVersionMin, out var errorMsg);
			if (!isExcelSuitable)
			{
				dlgService.ShowMessage(Lang.ResourceManager.Translate(errorMsg), Lang.ResourceManager.Translate("Message.Warning"), null, TextAlignment.Center);
			}
			return isExcelSuitable;
		}

		/// <summary>
		/// Saves and opens a report file
		/// </summary>
		/// <param name="file">Report file to open</param>
		/// <param name="dlgService">Dialog service</param>
		public static void OpenFile(this ReportFile file, IDialogService dlgService)
		{
			// Files that don't require Excel skip the version check. If the check fails, a warning
			// is shown and the file is neither saved nor opened.
			if (file.CheckExcelVersion)
			{
				if (CheckExcelFile(file.MinimumVersion, dlgService))
				{
					OpenSimpleFile(file);
				}
			} else
			{
				OpenSimpleFile(file);
			}
		}
	}
}
