/*
 * Node of the report files tree. A group node has a caption and children but no ReportFile; a leaf
 * wraps one file and has empty children.
 */
using System.Collections.Generic;
using System.Linq;
using Toolbox.Shared.Reporting.File;

namespace Toolbox.Modules.Report.Files
{
	public class TreeReportFileWrapper
	{
		public ReportFile ReportFile { get; private set; }

		public string Caption { get; private set; }

		public IEnumerable<TreeReportFileWrapper> Children { get; private set; }

		public TreeReportFileWrapper(string caption, IEnumerable<TreeReportFileWrapper> children)
		{
			Caption = caption;
			// Copied into a list so the children are enumerated only once.
			Children = Enumerable.ToList(children);
		}

		public TreeReportFileWrapper(ReportFile file)
		{
			ReportFile = file;
			Caption = file.Caption;
			Children = new List<TreeReportFileWrapper>();
		}
	}
}
