/*
 * Holds one constant builder-id string, the one named Default.
 */
namespace Toolbox.General.Charts
{
    public static class ChartBuilderGuids
    {
        public const string Default = "CHART-BUILDER-DEFAULT";
    }
}
