/*
 * Turns any IToolboxModelStatistics into a concrete ToolboxModelStatistics, with the constructor
 * chosen by the input's runtime type.
 */
using Toolbox.General.Objects.Qsars;

namespace Toolbox.General.Statistics
{
    public static class ToolboxStatisticsFactory
    {
        /// <summary>
        /// Shared instance with all four counts at zero, built once by the static constructor.
        /// </summary>
        public static readonly IToolboxModelStatistics  EmptyModelStatistics;
        static ToolboxStatisticsFactory() {
            EmptyModelStatistics = new ToolboxModelStatistics()
            {
                TestSetCount = 0,
                TestSetDataCount = 0,
                TrainingSetCount = 0,
                TrainingSetDataCount = 0
            };
        }

        public static ToolboxModelStatistics GetObject(IToolboxModelStatistics inputStatistics)
        {
            switch (inputStatistics)
            {
                // Ratio statistics keep their ratio type; other input, including null, takes the
                // default branch.
                case IToolboxRatioModelStatistics iratio:
                    return new ToolboxRatioModelStatistics(iratio);
                default:
                    return new ToolboxModelStatistics(inputStatistics);
            }
        }
    }
}
