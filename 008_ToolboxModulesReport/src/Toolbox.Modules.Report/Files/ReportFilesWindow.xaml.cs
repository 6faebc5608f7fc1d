/*
 * Code-behind of the report files window. It picks a flat list or a tree view model for the given
 * files and shows the matching control. It closes on Escape and disposes the files when closed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Toolbox.Infrastructure.Services;
using Toolbox.Shared.Reporting.File;

namespace Toolbox.Modules.Report.Files
{
	public partial class ReportFilesWindow : Window
	{
		private ReportFilesViewModel _viewModel;

		public ReportFilesWindow(IEnumerable<ReportFile> reportFiles, IDialogService dlgService)
		{
			InitializeComponent();
			SetDataConext(reportFiles, dlgService);
			LayoutRoot.DataContext = _viewModel;
		}

		protected override void OnKeyUp(KeyEventArgs e)
		{
			if (e.Key == Key.Escape)
			{
				e.Handled = true;
				Close();
			}
		}

		protected override void OnClosed(EventArgs e)
		{
			_viewModel.DisposeFiles();
		}

		private void SetDataConext(IEnumerable<ReportFile> reportFiles, IDialogService dlgService)
		{
			// A flat list is used when there are no files or every file shares the first file's
			// GroupCaption. For example, captions A, A stay a list, while A, B switch to the tree.
			if (reportFiles.Count() == 0 || reportFiles.All((ReportFile f) => f.GroupCaption == reportFiles.First().GroupCaption))
			{
				_viewModel = new ReportFilesListViewModel(reportFiles, dlgService);
				filesTreeView.Visibility = Visibility.Collapsed;
				filesListView.Visibility = Visibility.Visible;
			}
			else
			{
				_viewModel = new ReportFilesTreeViewModel(reportFiles, dlgService);
				filesListView.Visibility = Visibility.Collapsed;
				filesTreeView.Visibility = Visibility.Visible;
			}
		}
	}
}
