namespace Toolbox.Infrastructure.Ribbon
{
    public enum RibbonTabType
    {
        Input,
        Profiling,
        Endpoint,
        CategoryDefinition,
        GapFilling,
        Report,
        Developer,
        None,
        /// <summary>
        /// The tab at the right end of the ribbon: the report tab.
        /// </summary>
        Right = Report
    }
}
