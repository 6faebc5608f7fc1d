/*
 * Groups report files by their group caption into a two-level tree of wrappers and maps the
 * selected tree node onto the base view model's selected file. The constructor copies the input
 * into a list and builds the tree once from it; disposal works on that flat list, not on the tree.
 */
using System.Collections.Generic;
using System.Linq;
using Toolbox.Infrastructure.Services;
using Toolbox.Shared.Reporting.File;

namespace Toolbox.Modules.Report.Files
{
	/// <summary>
	/// Report file view oriented towards grouped display within a Tree
	/// </summary>
	public class ReportFilesTreeViewModel : ReportFilesViewModel
	{
        private TreeReportFileWrapper _selectedTreeItem;
        private List<ReportFile> _files;
		private IEnumerable<TreeReportFileWrapper> _fileTree;

		/// <summary>
		/// Reports to display
		/// </summary>
		public IEnumerable<TreeReportFileWrapper> ReportFileTree
		{
			get => _fileTree;
			private set => _fileTree = value;
		}

        /// <summary>
        /// Item Constructor
        /// </summary>
        /// <param name="reportFiles">Source reports</param>
        /// <param name="dlgService">Dialog service</param>
        public ReportFilesTreeViewModel(IEnumerable<ReportFile> reportFiles, IDialogService dlgService) : base(dlgService)
        {
	        _files = reportFiles.ToList();
			BuildFilesTreeview();
		}

        /// <summary>
        /// Selected item in treeview
        /// </summary>
        public TreeReportFileWrapper SelectedTreeItem
        {
            get => _selectedTreeItem;
            set
            {
                _selectedTreeItem = value;
                // Group nodes carry no report file, so selecting one clears SelectedFile instead
                // of keeping the previous file.
                if (value != null && value.ReportFile != null)
                {
                    SelectedFile = value.ReportFile;
                }
                else
                {
                    SelectedFile = null;
                }
            }
        }

		private void BuildFilesTreeview()
		{
			var rootNode = new List<TreeReportFileWrapper>();
			var subNodeMap = new Dictionary<string, List<ReportFile>>();

			foreach (var reportFile in _files)
			{
				
				// Files sharing a caption end up in one bucket; a null GroupCaption makes the
				// dictionary throw.
				if (!subNodeMap.ContainsKey(reportFile.GroupCaption))
				{
					subNodeMap.Add(reportFile.GroupCaption, new List<ReportFile>());
				}

				subNodeMap[reportFile.GroupCaption].Add(reportFile);
			}

			// Each caption becomes one root node holding its files as leaves, e.g. captions A, B,
			// A give two roots, A with two children.
			foreach (var key in subNodeMap.Keys)
			{
				var childItems = subNodeMap[key].Select(rf => new TreeReportFileWrapper(rf));
				rootNode.Add(new TreeReportFileWrapper(key, childItems));
			}

			ReportFileTree = rootNode;
		}

		/// <summary>
		/// Disposes of report files
		/// </summary>
		public override void DisposeFiles()
		{
			// Every file passed to the constructor is disposed here, whichever group it sits in.
			foreach (var reportFile in _files)
			{
				reportFile.Dispose();
			}
		}
	}
}
