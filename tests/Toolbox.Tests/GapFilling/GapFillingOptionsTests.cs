/*
 * Checks the options loader's node trees for each approach, including that a rebuild replaces
 * children instead of piling them up. It also checks removing a descriptor from a shown
 * read-across, how marked and target points come out on drawn views, and which structure the
 * details view model picks. The loader tests link the view model and loader both ways before
 * Initialize(null), as the chart tests do. The session tests use ShownGapFilling, which starts a
 * read-across on the fish LC50 row and shows it without a window.
 */
using System.Linq;
using System.Threading.Tasks;
using RENDALOR.Toolbox.CS.Declarations.GapFilling.Views;
using Toolbox.UI.WP.GapFilling.Common;
using Toolbox.UI.WPF.Controls.GapFilling.GraphDrawing.Models;
using Toolbox.UI.WPF.Controls.GapFilling.Models;
using Toolbox.UI.WPF.Controls.GapFilling.Models.GapFillingModels;
using Toolbox.UI.WPF.Controls.GapFilling.ViewModels;
using Toolbox.UI.WPF.Controls.GapFilling.ViewModels.Options;
using Xunit;

namespace Toolbox.Tests.GapFilling
{
    /// <summary>
    /// The options of a gap filling session (Toolbox.UI.WPF.Controls.GapFilling's loader), the views drawn by the session control's view factory, and
    /// the details of data points.
    /// </summary>
    public class GapFillingOptionsTests
    {
        /// <summary>
        /// Only direct children are named, in their tree order.
        /// </summary>
        private static string[] Names(OptionNode node) => node.Children.Select(c => c.Name).ToArray();

        [Fact]
        public void EachApproachHasItsOptionTree_AndBuildingItTwiceAddsNothing()
        {
            var loader = new OptionsModulesLoader { ViewModel = new GapFillingSessionControlViewModel() };
            loader.ViewModel.OptionsModuleLoader = loader;
            loader.Initialize(null);

            // In read-across, the approach node offers only trend analysis as the switch, and the
            // QSAR node holds the three domain and model actions.
            var readAcross = loader.GetReadAcrossNodes().ToList();
            Assert.Equal(new[] { loader.TrendAnalysis.Name }, Names(loader.GapFillingApproach));
            Assert.Equal(new[] { loader.ShowDomain, loader.SaveModel, loader.SaveDomainAsCategory }.Select(n => n.Name), Names(loader.ModelQSAR));
            Assert.Contains(loader.ModelQSAR, readAcross);

            // Building the trend tree rebuilds the approach node so that it offers read-across
            // instead, and it adds Q2 to the QSAR node.
            var trend = loader.GetTrendNodes().ToList();
            Assert.Equal(new[] { loader.ReadAcross.Name }, Names(loader.GapFillingApproach));
            Assert.Contains(loader.CalculateQ2, loader.ModelQSAR.Children);
            Assert.Equal(8, trend.Count);

            // The QSAR tree leaves out the approach node and adds model building and the
            // recalculation equation.
            var qsar = loader.GetQSARNodes().ToList();
            Assert.DoesNotContain(loader.GapFillingApproach, qsar);
            Assert.Contains(loader.BuildModel, loader.ModelQSAR.Children);
            Assert.Contains(loader.UseRecalcEquation, loader.CalculationOptions.Children);

            // Two further builds give the same count with no duplicate children, so each build
            // replaces the children instead of appending to them.
            var once = loader.GetTrendNodes().SelectMany(n => n.Children).Count();
            var twice = loader.GetTrendNodes().SelectMany(n => n.Children).ToList();
            Assert.Equal(once, twice.Count);
            Assert.Equal(twice.Count, twice.Distinct().Count());
            // After switching back to read-across, none of the rebuilt children are null.
            Assert.All(loader.GetReadAcrossNodes().SelectMany(n => n.Children), Assert.NotNull);
        }

        [Fact]
        public async Task RemovingADescriptor_KeepsTheOthers()
        {
            var shown = await ShownGapFilling.StartAsync("p-Cresol", "Benzene", "Phenol");
            // Leaves out water solubility, so the active descriptors become log Kow and molecular
            // weight.
            await shown.ViewModel.StartSwitchCalculatorDescriptors(shown.ViewModel.AllDescriptors.Where(d => d.Name != "Water solubility"));
            // The view model is rebuilt so that ActiveDescriptors reflects the switch before one
            // of them is removed.
            await shown.ShowAsync();

            await shown.Loader.ExecuteRemoveDescriptors(shown.ViewModel.ActiveDescriptors.Where(d => d.Name == "log Kow").ToArray());

            // Only the removed descriptor goes; the other X descriptor and the prediction both
            // remain.
            Assert.Equal(new[] { "Molecular weight" }, shown.List.StateEntryOption.XDescriptors.Select(d => d.Item1.Name));
            Assert.True(shown.List.StateInformation.HasPrediction);
        }

        [Fact]
        public async Task TheDrawnViews_KeepTheMarkedPoints_AndShowTheIntercorrelation()
        {
            var shown = await ShownGapFilling.StartAsync("p-Cresol", "Benzene", "Phenol");
            var phenol = ShownGapFilling.Id("Phenol");
            var prediction = shown.ViewModel.Views.OfType<CartesianPointView>().Single(v => v.StateViews == EnGfStateViewTypes.Prediction);
            // the session control marks the points of the views when the marked points change
            prediction.DataSeries[0].Points.Single(p => p.ChemId == phenol).SelectionAttributes.Add(EnGfStateViewSelectionNotation.Marked);

            var drawn = shown.Draw(prediction);

            // The Marked attribute on the view's point shows up as the Selected state on the drawn
            // point.
            Assert.True(drawn.ActivePoints.Single(p => p.ChemId == phenol).HasState(PointState.Selected));
            Assert.True(shown.Loader.MarkChemicalsByWS.CommandAction.CanExecute(null));
            var intercorrelation = shown.Draw(shown.ViewModel.Views.Single(v => v.StateViews == EnGfStateViewTypes.Intercorrelation));
            Assert.Equal(new[] { "log Kow", "Molecular weight" }, new[] { intercorrelation.XViewAxis.Title, intercorrelation.YViewAxis.Title });
            Assert.Equal(3, intercorrelation.ActivePoints.Count());
        }

        [Fact]
        public async Task DetailsOfTarget_FindsTheTargetsPoint()
        {
            var shown = await ShownGapFilling.StartAsync("p-Cresol", "Benzene", "Phenol");

            var drawn = shown.Draw(shown.ViewModel.Views.Single(v => v.StateViews == EnGfStateViewTypes.Prediction));

            // Details of target asks for the details of the drawn points of the list's target chemical
            Assert.True(shown.Loader.DetailsOfTarget.CommandAction.CanExecute(null));
            // The target point is found by the list's target chemical id, not by name.
            var target = drawn.ActivePoints.Single(p => p.ChemId == shown.List.TargetChemical.ChemRef.Id);
            Assert.True(target.HasState(PointState.IsPredictedTarget));
            // 7.1 equals the mean of benzene's 5.3 and phenol's 8.9, (5.3 + 8.9) / 2.
            Assert.Equal(7.1, target.Y, 6);
        }

        [Fact]
        public void TheDetails_ShowTheFirstStructure_AndTellItsPoints()
        {
            int[] shown = null;
            // The callback records the point ids the details view model sends when it shows a
            // structure.
            var details = new DetailsViewModel(ids => shown = ids.ToArray());

            details.Structures.Add(new DataPointStructure { Name = "Benzene", PointIds = new() { 7000, 7001 } });
            details.Structures.Add(new DataPointStructure { Name = "Toluene", PointIds = new() { 8000 } });

            // Adding a second structure leaves the first one active.
            Assert.Equal("Benzene", details.ActiveStructure.Name);
            // Only the first structure's ids are recorded; Toluene's 8000 is never sent.
            Assert.Equal(new[] { 7000, 7001 }, shown);
        }
    }
}
