// Stands in for the export kinds of the OxyPlot.Wpf package (not served): the formats a plot picture is written in.
namespace OxyPlot
{
    /// <summary>
    /// The format a plot is exported to.
    /// </summary>
    public enum OxyExportType
    {
        PNG,
        SVG,
        PDF
    }
}
