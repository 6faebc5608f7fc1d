using System.Collections.Generic;

namespace Toolbox.Client.Declarations.GapFilling
{
    /// <summary>
    /// The values of a state: for each descriptor, the values of its data points.
    /// </summary>
    public class GfUserStatistics
    {
        public List<List<double>> Descriptors { get; } = new List<List<double>>();
    }
}
