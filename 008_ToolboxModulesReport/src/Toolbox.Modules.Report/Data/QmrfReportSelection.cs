/*
 * Wraps a QsarToolboxObjectInfo with a one-based Number for display. An entry at listIndex 0 shows
 * as "[1] Caption (Version)" through ToString.
 */
using RENDALOR.Toolbox.CS.Declarations.ToolboxObjectsMetadata;

namespace Toolbox.Modules.Report.Data
{
	public class QmrfReportSelection
	{
		private int _qsarListIndex;

		public int Number { get; set; }

		public QsarToolboxObjectInfo Qsar { get; private set; }

		public QmrfReportSelection(QsarToolboxObjectInfo qsar, int listIndex)
		{
			_qsarListIndex = listIndex;
			Number = listIndex + 1;
			Qsar = qsar;
		}

		public override string ToString()
		{
			return $"[{Number}] {Qsar.Caption} ({Qsar.Version})";
		}
	}
}
