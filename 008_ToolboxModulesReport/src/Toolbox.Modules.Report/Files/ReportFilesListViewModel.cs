using System.Collections.Generic;
using System.Linq;
using Toolbox.Infrastructure.Services;
using Toolbox.Shared.Reporting.File;

namespace Toolbox.Modules.Report.Files
{
	/// <summary>
	/// Report file view that displays files in a list
	/// </summary>
	public class ReportFilesListViewModel : ReportFilesViewModel
	{
		private List<ReportFile> _files;
		/// <summary>
		/// Reports to display
		/// </summary>
		public List<ReportFile> ReportFiles
		{
			get => _files;
			set => _files = value;
		}

		/// <summary>
		/// Item Constructor
		/// </summary>
		/// <param name="reportFiles">Source reports</param>
		/// <param name="dlgService">Dialog service</param>
		public ReportFilesListViewModel(IEnumerable<ReportFile> reportFiles, IDialogService dlgService) : base(dlgService)
		{
			// ToList takes a single snapshot of the source, so later changes to it are not seen. A
			// null sequence throws here.
			ReportFiles = reportFiles.ToList();
		}

		/// <summary>
		/// Disposes of report files
		/// </summary>
		public override void DisposeFiles()
		{
			// Only the files currently held in ReportFiles are disposed. Files in a list that was
			// replaced through the setter are not disposed.
			foreach (var item in ReportFiles)
			{
				item.Dispose();
			}
		}
	}
}
