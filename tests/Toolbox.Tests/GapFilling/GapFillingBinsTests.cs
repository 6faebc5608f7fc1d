/*
 * Checks two bin computations of the gap filling without showing any window. The first gives
 * GapFillingBinController a descriptor range and reads the bins from the binned unit family on the
 * X descriptor. The second builds a chart state by hand over a list opened by ShownGapFilling. It
 * then asks ChartBins which chemicals lie in one clicked cell of the chart.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using RENDALOR.Toolbox.CS.Declarations.GapFilling.Views;
using RENDALOR.UoM.Interfaces;
using Toolbox.General.Predictions;
using Toolbox.UI.WPF.Controls.GapFilling.Charts;
using Toolbox.UI.WPF.Dialogs.GapFilling.Bins.Controller;
using Xunit;

namespace Toolbox.Tests.GapFilling
{
    /// <summary>
    /// Bins of a gap filling: the bins the bin controller defines over a range, and the chemicals of a clicked bin of an
    /// endpoint-against-endpoint chart.
    /// </summary>
    public class GapFillingBinsTests
    {
        [Fact]
        public void DefineBins_SplitsEachRangeIntoBinsOfEqualWidth()
        {
            var controller = new GapFillingBinController();

            // With no Y range, only the X descriptor is binned.
            var bins = controller.DefineBins(new DescriptorRange("log Kow", NoUnit.UnknownDataType, 1.0, 4.0), null);

            var family = bins.XBinnedDescriptor.UnitResult.BinnedFamily;
            Assert.Null(bins.YBinnedDescriptor);
            // The range 1 to 4 splits into three bins of width 1. Each bin is closed at its start
            // and open at its end, except the last, which is closed at both ends.
            Assert.Equal(new[] { "[1; 2)", "[2; 3)", "[3; 4]" }, family.Units.Select(u => u.Unit));
            // A value on a boundary goes to the upper bin, so 2.0 lands in [2; 3). The closed last
            // bin still takes 4.0.
            Assert.Equal("[2; 3)", family.Transform(2.0, NoUnit.UnknownDataType).Unit);
            Assert.Equal("[3; 4]", family.Transform(4.0, NoUnit.UnknownDataType).Unit);
            // A value outside the range matches no bin.
            Assert.Null(family.Transform(4.5, NoUnit.UnknownDataType));
            // A range of zero width yields no bins at all.
            Assert.Null(controller.DefineBins(new DescriptorRange("log Kow", null, 2.0, 2.0), null));
        }

        [Fact]
        public async Task TheClickedBin_IsTheChemicalsOfItsColumn()
        {
            var shown = await ShownGapFilling.StartAsync("p-Cresol", "Benzene", "Toluene", "Ethylbenzene", "Phenol");
            // X is the index into the X axis's ValueLines, and Y the index into the Y axis's. For
            // example, (0, 1) means Negative on the Ames axis and High on the solubility axis.
            GfStateViewDataPoint Point(string name, int category, int aux) => new GfStateViewDataPoint { ChemId = ShownGapFilling.Id(name), X = category, Y = aux };
            var chartState = new GfStateViewDataPoints
            {
                ViewType = EnGfStateViewTypes.FreeList,
                XAxis = new GfStateViewAxis { Variable = "Ames test", ValueLines = new List<string> { "Negative", "Positive" } },
                YAxis = new GfStateViewAxis { Variable = "Water solubility", ValueLines = new List<string> { "Low", "High" } },
                DataSeries =
                {
                    new GfStateViewDataPointsSerie
                    {
                        // Ethylbenzene is placed after Phenol. The cells return their chemicals in
                        // the order of the points.
                        ChemListType = EnGfStateViewChemListType.List,
                        Points = { Point("Benzene", 0, 0), Point("Toluene", 0, 1), Point("Phenol", 1, 0), Point("Ethylbenzene", 0, 1) }
                    }
                }
            };

            var chart = new AbstractChartView("Ames against solubility", chartState, shown.List, EnGfStateViewTypes.FreeList, ToolboxPredictionApproach.ReadAcross);

            // Column 0 (Negative) with High holds Toluene and Ethylbenzene, in point order.
            // Benzene is Negative but Low.
            Assert.Equal(new[] { ShownGapFilling.Id("Toluene"), ShownGapFilling.Id("Ethylbenzene") }, ChartBins.ChemicalsOf(chart.ChartDescriptor, 0, "High"));
            // Column 1 (Positive) with Low holds Phenol alone.
            Assert.Equal(new[] { ShownGapFilling.Id("Phenol") }, ChartBins.ChemicalsOf(chart.ChartDescriptor, 1, "Low"));
            // No point has both Positive and High.
            Assert.Empty(ChartBins.ChemicalsOf(chart.ChartDescriptor, 1, "High"));
        }
    }
}
