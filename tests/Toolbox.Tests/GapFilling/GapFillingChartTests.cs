/*
 * Checks the drawn plot of a gap filling: an exported picture of a real list has coloured markers,
 * a click on a line view focuses the point under it, a dragged region with the selection-in-region
 * option on focuses the points inside it, and the legend option shows the legend series. xUnit
 * makes a new instance for each test, so the constructor wires a fresh view model, options loader
 * and line view holding three points each time. Every focus change is captured in _focused, and At
 * turns data coordinates into the screen positions the mouse events need.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using OxyPlot;
using RENDALOR.Toolbox.CS.Declarations.Substance;
using SkiaSharp;
using Toolbox.App.Services;
using Toolbox.General;
using Toolbox.General.ChemicalList;
using Toolbox.General.Predictions;
using Toolbox.UI.WPF.Controls.GapFilling.GraphDrawing.Models;
using Toolbox.UI.WPF.Controls.GapFilling.GraphDrawing.ViewModels;
using Toolbox.UI.WPF.Controls.GapFilling.ViewModels;
using Toolbox.UI.WPF.Controls.GapFilling.ViewModels.Options;
using Xunit;

namespace Toolbox.Tests.GapFilling
{
    /// <summary>
    /// The drawn views of a gap filling: the pictures (drawn by the OxyPlot.Wpf stand-in's exporter), the clicks and
    /// regions on the plot and the legend, through Toolbox.UI.WPF.Controls.GapFilling's drawing layer and its options loader.
    /// </summary>
    public class GapFillingChartTests
    {
        private readonly GapFillingSessionControlViewModel _viewModel = new GapFillingSessionControlViewModel();
        private readonly OptionsModulesLoader _loader = new OptionsModulesLoader();
        private readonly LineViewControl _view = new LineViewControl();
        /// <summary>
        /// Replaced whole on every FocusedPointsChanged event; it stays empty until the first one.
        /// </summary>
        private List<CompoundPoint> _focused = new List<CompoundPoint>();

        public GapFillingChartTests()
        {
            // The view model and loader refer to each other, and both links are set before
            // Initialize runs.
            _viewModel.OptionsModuleLoader = _loader;
            _loader.ViewModel = _viewModel;
            _loader.Initialize(null);
            // For v = 1, 2, 3 the points lie on the diagonal at (1,1), (2,2) and (3,3); maxima of
            // 4 keep all of them inside the axes.
            _view.LoadState(new ViewState { DataPoints = new[] { 1, 2, 3 }.Select(v => new CompoundPoint(v, v, Guid.NewGuid(), v, null)).ToList(), MaximumX = 4, MaximumY = 4 });
            _view.FocusedPointsChanged += (sender, e) => _focused = e.Points.ToList();
            _viewModel.ActiveModel = _view;
        }

        /// <summary>
        /// Exports the plot model as PNG bytes; exporting also lays the plot out, which gives the
        /// axes the screen transform that At depends on.
        /// </summary>
        private byte[] Picture()
        {
            var picture = new MemoryStream();
            new OxyPlot.Wpf.PngExporter().Export(_view.PlotModel, picture);
            return picture.ToArray();
        }

        /// <summary>
        /// Maps a data point through each axis's Transform, so At(1, 1) is the pixel where the
        /// first point is drawn.
        /// </summary>
        private ScreenPoint At(double x, double y) => new ScreenPoint(_view.XAxis.Transform(x), _view.YAxis.Transform(y));

        [Fact]
        public async Task ThePictureOfAState_DrawsItsPoints()
        {
            var client = TheProgram.Start();
            // Looks a chemical up by its first name; Single throws if no chemical or several
            // chemicals match.
            ChemicalRef Chemical(string name) => new ChemicalRef(TheProgram.Server.Store.Chemicals.Single(c => c.Names[0] == name).Id);
            var document = await client.CreateNewDocumentAsync("Pictures", StereoMode.IgnoreStereo);
            var category = await client.CreateSubListAsync("Category", ChemListType.UserSelection, string.Empty, document, null,
                new[] { "Benzene", "Toluene", "Ethylbenzene", "Phenol" }.Select(Chemical));
            var list = await client.CreateGapFillingListAsync(category, Chemical("p-Cresol"),
                new[] { "Ecotoxicological Information", "Aquatic Toxicity", "LC50", "Fish" }, "log Kow", ToolboxPredictionApproach.TrendAnalysis);

            // Both Values.Single calls require exactly one outer entry and exactly one image
            // inside it.
            var picture = (await new GapFillingExportService().ExtractImages(list)).Values.Single().Values.Single();

            // the markers are in colour; a picture of the title and axes only is black on white
            using var bitmap = SKBitmap.Decode(picture);
            // A pixel counts as coloured when two channels differ by more than 60; a grey such as
            // (128,128,128) differs by 0, while pure red (255,0,0) differs by 255.
            Assert.Contains(bitmap.Pixels, p => System.Math.Abs(p.Red - p.Green) > 60 || System.Math.Abs(p.Green - p.Blue) > 60);
        }

        [Fact]
        public void AClickFocusesThePointHit_AndARegionWithTheOptionOnFocusesItsPoints()
        {
            // Only the layout matters here, so the returned bytes are dropped.
            Picture();
            _view.PlotModel.HandleMouseDown(this, new OxyMouseDownEventArgs { ChangedButton = OxyMouseButton.Left, Position = At(1, 1) });
            Assert.Equal(new[] { 1.0 }, _focused.Select(p => p.X));

            // the toggle's binding sets IsActive, then its command runs
            _loader.SelectionInRegion.IsActive = true;
            _loader.SelectionInRegion.CommandAction.Execute(null);
            // The drag spans x 1.5 to 3.5 and y 1.5 to 3.5, which holds (2,2) and (3,3) but not
            // (1,1).
            _view.PlotModel.HandleMouseDown(this, new OxyMouseDownEventArgs { ChangedButton = OxyMouseButton.Left, Position = At(1.5, 3.5) });
            _view.PlotModel.HandleMouseUp(this, new OxyMouseEventArgs { Position = At(3.5, 1.5) });

            // The region replaces the earlier focus on point 1 rather than adding to it.
            Assert.Equal(new[] { 2.0, 3.0 }, _focused.Select(p => p.X));
            Assert.Equal(_focused, _view.GetFocusedPoints());
        }

        [Fact]
        public void ShowLegend_DrawsTheLegend()
        {
            _loader.TriggerLegend.IsActive = true;
            // Like the region option, the flag is set before the command runs.
            _loader.TriggerLegend.CommandAction.Execute(null);

            Assert.True(_view.PlotModel.IsLegendVisible);
            // Only series with RenderInLegend count, and they are compared in series order.
            Assert.Equal(new[] { "Data points", "Marked", "Target", "Focused" }, _view.PlotModel.Series.Where(s => s.RenderInLegend).Select(s => s.Title));
        }
    }
}
