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
        /// <summary>
        /// None is not the zero value: default(RibbonTabType) is Input.
        /// </summary>
        None,

        // The names the modules use for the tab types above
        DocumentDomain = Input,
        Right = Report
    }
}
