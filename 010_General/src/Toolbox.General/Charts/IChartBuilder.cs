/*
 * Factory contract that turns an IChartDescriptor into an IAbstractChart.
 */
namespace Toolbox.General.Charts
{
    public interface IChartBuilder
    {
        IAbstractChart CreateChart(IChartDescriptor descr);
    }
}
