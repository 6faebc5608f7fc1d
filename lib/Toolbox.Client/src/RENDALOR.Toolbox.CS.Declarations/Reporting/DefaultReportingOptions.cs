namespace RENDALOR.Toolbox.CS.Declarations.Reporting
{
    /// <summary>
    /// Defaults of the reports.
    /// </summary>
    public static class DefaultReportingOptions
    {
        /// <summary>
        /// Gets or sets how many chemicals of a list a report shows at most, unless its layout says otherwise.
        /// </summary>
        public static int ChemicalsCountLimit { get; set; } = 100;
    }
}
