/*
 * Four aggregation modes: all, unique, or first or last by type.
 */
namespace Toolbox.General.Reporting
{
    public enum InformationAggregation { UseAll, UseUnique, UseFirstByType, UseLastByType }
}
