namespace RENDALOR.Toolbox.CS.Declarations.Reporting.Layout.DataMatrix
{
    /// <summary>
    /// Layout of the data matrix report.
    /// </summary>
    public class DataMatrixReportLayout : SingleReportLayout
    {
        /// <summary>
        /// Gets or sets a value indicating whether the report holds only the data loaded in the data matrix (such a layout is not kept for later).
        /// </summary>
        public bool UseOnlyLoadedData { get; set; }
    }
}
