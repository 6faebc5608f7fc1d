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
        None
    }
}
