using System;
using OxyPlot;

namespace Toolbox.UI.WPF.Controls.GapFilling.GraphDrawing.CustomEventArgs
{
    /// <summary>
    /// The format a picture of the view is asked in.
    /// </summary>
    public class ExportTypeEventArgs : EventArgs
    {
        /// <summary>
        /// Carries the OxyPlot export type asked for; it cannot change after construction.
        /// </summary>
        public ExportTypeEventArgs(OxyExportType exportType)
        {
            ExportType = exportType;
        }

        public OxyExportType ExportType { get; }
    }
}
