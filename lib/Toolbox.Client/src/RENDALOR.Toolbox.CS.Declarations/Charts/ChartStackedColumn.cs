using System.Collections.Generic;

namespace RENDALOR.Toolbox.CS.Declarations.Charts
{
    /// <summary>
    /// A stacked column of a chart: its columns, one per auxiliary category.
    /// </summary>
    public class ChartStackedColumn : List<ChartColumn>
    {
    }
}
