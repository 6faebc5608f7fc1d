/*
 * Cache entry pairing a QmrfReportLayout with its loaded ToolboxQmrfData, keyed only by the qsar
 * Guid.
 */
using System;
using RENDALOR.Toolbox.CS.Declarations.Reporting.Layout;
using Toolbox.General.Objects.Qsars;
using Toolbox.UI.WPF.Controls.Wizard.LayoutCache;
using Toolbox.UI.WPF.Controls.Wizard.Wizards;

namespace Toolbox.Modules.Report.Cache
{
	public class QmrfLayoutCacheResult : BaseLayoutCacheResult
	{
		private QmrfReportLayout _qmrfReportLayout;

		private ToolboxQmrfData _loadedData;

		public QmrfReportLayout ReportLayout
		{
			get
			{
				return _qmrfReportLayout;
			}
			private set
			{
				_qmrfReportLayout = value;
			}
		}

		public ToolboxQmrfData QmrfData
		{
			get
			{
				return _loadedData;
			}
			private set
			{
				_loadedData = value;
			}
		}

		public QmrfLayoutCacheResult(Guid qsarGuid, QmrfReportLayout reportLayout, ToolboxQmrfData qmrfData)
		{
			base.Key = GetKey(qsarGuid);
			ReportLayout = reportLayout;
			QmrfData = qmrfData;
		}

		/// <summary>
		/// Guid.ToString() uses the default "D" format, so each distinct Guid maps to exactly one
		/// key; no document or list id is part of it.
		/// </summary>
		public static string GetKey(Guid qsarGuid)
		{
			return $"Type:{typeof(QmrfLayoutCacheResult)}QsarGuid:{qsarGuid.ToString()}";
		}
	}
}
