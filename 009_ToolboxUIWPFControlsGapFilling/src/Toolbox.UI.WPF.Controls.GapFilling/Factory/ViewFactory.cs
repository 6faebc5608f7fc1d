/*
 * Builds the chart control for the active view of a gap filling session and attaches it to that
 * view through its Model property. GetControlForView picks a builder from the view's state view
 * type. Four types go to GetLineSeriesView, which uses GetDataPoints and GetCurves to turn series
 * into flagged CompoundPoints and styled curves, gets a LineViewControl from the composition
 * container and routes that control's events to the external contract or back to the view.
 * MedoidIllustration goes to GetCumulativeView, which only loads curves and wires no events. Other
 * types, abstract charts and a missing view model or active view yield null.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using RENDALOR.Toolbox.CS.Declarations.GapFilling.Views;
using OxyPlot;
using Toolbox.Client.Declarations;
using Toolbox.Infrastructure;
using Toolbox.UI.WP.GapFilling.Common;
using Toolbox.UI.WPF.Controls.GapFilling.GraphDrawing.CustomEventArgs;
using Toolbox.UI.WPF.Controls.GapFilling.GraphDrawing.Models;
using Toolbox.UI.WPF.Controls.GapFilling.GraphDrawing.Options;
using Toolbox.UI.WPF.Controls.GapFilling.GraphDrawing.ViewModels;
using Toolbox.UI.WPF.Controls.GapFilling.Models.GapFillingModels;
using Toolbox.UI.WPF.Controls.GapFilling.ViewModels;
using CartesianPointView = Toolbox.UI.WPF.Controls.GapFilling.Models.GapFillingModels.CartesianPointView;
using CartesianView = Toolbox.UI.WPF.Controls.GapFilling.Models.GapFillingModels.CartesianView;
using StateViewPointsCurve = Toolbox.UI.WPF.Controls.GapFilling.Models.GapFillingModels.StateViewPointsCurve;

namespace Toolbox.UI.WPF.Controls.GapFilling.Factory
{
    /// <summary>
    /// Shared policy gives one factory per composition container, and MEF sets the imported
    /// properties when the part is composed.
    /// </summary>
    [PartCreationPolicy(CreationPolicy.Shared)]
    [Export(typeof (ViewFactory))]
    public class ViewFactory
    {
        [Import]
        public IMainDataMatrix DataMatrix { get; set; }

        [Import]
        public Prism.Events.IEventAggregator EventAggregator { get; set; }

        /// <summary>
        /// Used to resolve LineViewControl through composition instead of constructing it, so
        /// whether each call gets a new instance depends on that export's own creation policy.
        /// </summary>
        [Import]
        public CompositionContainer Container { get; set; }

        /// <summary>
        /// The active view is cast with "as", so a line series type paired with a view that is not
        /// a CartesianPointView reaches the builder as null.
        /// </summary>
        public ViewControl GetControlForView(GapFillingSessionControlViewModel viewModel, IExternalFillingContract contract, IGapFillingStateList list)
        {
            if (viewModel == null || viewModel.ActiveView == null || viewModel.ActiveView.IsAbstractChart)
            {
                return null;
            }

            switch (viewModel.ActiveView.StateViews)
            {
                // These four types share the line series path, which also fills the data points
                // and event wiring.
                case EnGfStateViewTypes.Cumulative:
                case EnGfStateViewTypes.CumulativeBinning:
                case EnGfStateViewTypes.Combination:
                case EnGfStateViewTypes.MemoryPruning:
                {
                    return GetLineSeriesView(viewModel.ActiveView as CartesianPointView, viewModel.OptionsModuleLoader, contract, list);
                }
                // MedoidIllustration only needs curves, so it gets the lighter CumulativeView
                // built from a plain CartesianView.
                case EnGfStateViewTypes.MedoidIllustration:
                    return GetCumulativeView(viewModel.ActiveView as CartesianView);
            }
            return null;
        }


        /// <summary>
        /// Every curve point becomes a CompoundPoint with an empty chem id, calc entry id -1, no
        /// state and no data ids, and each curve is typed as Bin with default options. X and Y are
        /// read through .Value, so each curve point needs both.
        /// </summary>
        private CumulativeView GetCumulativeView(CartesianView view)
        {
            var newControl = new CumulativeView();

            view.Model = newControl;
            
            var curves = view.Curves.Select(curve => new ViewCurve(curve.Points.Select(z =>
            {
                var point = new CompoundPoint(z.X.Value, z.Y.Value, Guid.Empty, -1, PointState.None, new List<int>());
                // The tag is the source point's hash code as text.
                point.Tag = z.GetHashCode().ToString();
                return point;
            }), new LineSerieOptions(), EnGfStateViewPointsCurveType.Bin)).ToList();

            // Multiple titles or subtitles become one string with a line break between them; for
            // example, titles "A" and "B" give "A\nB".
            newControl.LoadState(new ViewState
            {
                Curves = curves,
                MinimumX = view.MinimumX,
                MaximumX = view.MaximumX,
                MinimumY = view.MinimumY,
                MaximumY = view.MaximumY,
                XAxis = view.XAxis,
                YAxis = view.YAxis,
                Title = string.Join("\n", view.Titles),
                SubTitle = string.Join("\n", view.SubTitles)
            });

            return newControl;
        }

        /// <summary>
        /// Builds the data and curves first, reads the focused points from the view's previous
        /// control, then replaces the view's Model, wires events, loads the state, restores focus
        /// and redraws.
        /// </summary>
        private LineViewControl GetLineSeriesView(CartesianPointView view, IOptionNodeContainer optionsModuleLoader, IExternalFillingContract contract, IGapFillingStateList list)
        {
            var dataPoints = GetDataPoints(view);
            var curves = GetCurves(view);

            var controlToDraw = Container.GetExportedValue<LineViewControl>();
            controlToDraw.Initialize(optionsModuleLoader);

            // Must run before view.Model is overwritten. If the previous model was null or not a
            // LineViewControl, for example a CumulativeView, an empty array is used and nothing is
            // refocused.
            var formerFocusedPoints = (view.Model as LineViewControl)?.GetFocusedPoints() ?? new CompoundPoint[0];

            //Save the selected points so that they are still there if the view control is switched to another kind of view

            view.Model = controlToDraw;
            // Focus changes on the chart become a chemical selection request to the contract,
            // passing the state list and the auto scroll flag from the event.
            controlToDraw.FocusedPointsChanged += (x, y) => { contract.SelectChemicalsRequested(y.Points, list, y.AutoScroll); };
            controlToDraw.MarkedPointsChanged += (x, y) =>
            {
                // Marked point changes are forwarded to the view's own handler, so whatever
                // listens on the view sees changes made in any control built for it.
                view.MarkedPointsChanged.Invoke(x, y);
            };
            // Details requests for points go to the contract together with the state list.
            controlToDraw.DetailsWindowRequestedForPoints += (x, y) => { contract.RequestPointDetails(y.Points, list); };
            // Unlike the cumulative path, the state here includes the data points as well as the
            // curves.
            controlToDraw.LoadState(new ViewState
            {
                MinimumX = view.MinimumX,
                MaximumX = view.MaximumX,
                MinimumY = view.MinimumY,
                MaximumY = view.MaximumY,
                XAxis = view.XAxis,
                YAxis = view.YAxis,
                DataPoints = dataPoints,
                Curves = curves,
                Title = string.Join("\n", view.Titles),
                SubTitle = string.Join("\n", view.SubTitles)
            });

            if (formerFocusedPoints.Any())
            {
                foreach (var point in formerFocusedPoints)
                {
                    // The chemical list selection flag is stripped from the carried-over points,
                    // so only their focus is restored. The new data points get that flag again
                    // from their own selection attributes.
                    point.RemoveState(PointState.IsChemicalListSelection);
                }
                controlToDraw.FocusMultiplePoints(formerFocusedPoints, false, true);
            }

            // In OxyPlot, passing false requests a redraw without rerunning the data update.
            controlToDraw.PlotModel.InvalidatePlot(false);

            return controlToDraw;
        }

        /// <summary>
        /// Accepts CartesianView, so the CartesianPointView passed by the line series path is
        /// handled here as its base type. Points get an empty chem id and calc entry id -1, while
        /// the curve keeps its own type, color and thickness.
        /// </summary>
        private IEnumerable<ViewCurve> GetCurves(CartesianView view)
        {
            if(view == null)
                return new List<ViewCurve>();
            return view.Curves.Select(item => new ViewCurve(item.Points.Select(z => new CompoundPoint(z.X.Value, z.Y.Value, Guid.Empty, -1, new List<int>())), new LineSerieOptions()
            {
                Color = GetColor(item.CurveType, view.StateViews), LineThickness = GetLineThickness(item.CurveType)
            }, item.CurveType)).ToList();
        }

        /// <summary>
        /// The thickness depends only on the curve type: VarianceLimit is 0, ValidFit 0.3,
        /// OmittedFit and ExtendedFit 0.4, and every other type, such as Bin, 1.
        /// </summary>
        private double GetLineThickness(EnGfStateViewPointsCurveType curveType)
        {
            switch (curveType)
            {
                case EnGfStateViewPointsCurveType.VarianceLimit:
                    return 0;
                case EnGfStateViewPointsCurveType.ValidFit:
                    return 0.3;
                case EnGfStateViewPointsCurveType.OmittedFit:
                    return 0.4;
                case EnGfStateViewPointsCurveType.ExtendedFit:
                    return 0.4;
                default:
                    return 1;
            }
        }

        /// <summary>
        /// Most combinations give red. The exceptions are AnaloguesSpecificToTargets under
        /// Cumulative (cornflower blue), Bin under CumulativeBinning (dark green) and every curve
        /// under MemoryPruning (black). A Bin curve under Cumulative is therefore red.
        /// </summary>
        private OxyColor GetColor(EnGfStateViewPointsCurveType curveType, EnGfStateViewTypes viewType)
        {
            switch (viewType)
            {
                case EnGfStateViewTypes.Cumulative:
                    if (curveType == EnGfStateViewPointsCurveType.AnaloguesSpecificToTargets)
                    {
                        return OxyColors.CornflowerBlue;
                    }
                    return OxyColors.Red;
                case EnGfStateViewTypes.CumulativeBinning:
                    switch (curveType)
                    {
                        case EnGfStateViewPointsCurveType.Bin:
                            return OxyColors.DarkGreen;
                        case EnGfStateViewPointsCurveType.VarianceLimit:
                            return OxyColors.Red;
                        case EnGfStateViewPointsCurveType.ValidFit:
                            return OxyColors.Red;
                        case EnGfStateViewPointsCurveType.OmittedFit:
                            return OxyColors.Red;
                        default:
                            return OxyColors.Red;
                    }
                case EnGfStateViewTypes.Combination:
                    return OxyColors.Red;
                case EnGfStateViewTypes.MemoryPruning:
                    return OxyColors.Black;
                case EnGfStateViewTypes.MedoidIllustration:
                    return OxyColors.Red;
                case EnGfStateViewTypes.Display:
                    return OxyColors.Red;
                default:
                    return OxyColors.Red;
            }
        }

        /// <summary>
        /// Returns an empty list for a null view. Otherwise every point with both coordinates
        /// becomes one CompoundPoint, and state flags are added from the point's prediction flags,
        /// its selection and chemical attributes, and its series' list type.
        /// </summary>
        private IEnumerable<CompoundPoint> GetDataPoints(CartesianPointView cartesianView)
        {
            var dataPoints = new List<CompoundPoint>();
            if (cartesianView == null)
            {
                return new List<CompoundPoint>();
            }

            foreach (var dataSerie in cartesianView.DataSeries)
            {
                foreach (var stateViewDataPoint in dataSerie.Points)
                {
                    // Points missing X or Y are dropped rather than plotted.
                    if (!stateViewDataPoint.X.HasValue || !stateViewDataPoint.Y.HasValue)
                    {
                        continue;
                    }

                    var point = new CompoundPoint(stateViewDataPoint.X.Value, stateViewDataPoint.Y.Value, stateViewDataPoint.ChemId, stateViewDataPoint.CalcEntryId, PointState.None, stateViewDataPoint.DataIds);
                    if (stateViewDataPoint.IsPredictedTarget)
                    {
                        point.AddState(PointState.IsPredictedTarget);
                    }
                    if (stateViewDataPoint.IsPredictedAnalogue)
                    {
                        point.AddState(PointState.IsPredictedAnalogue);
                    }
                    // None maps to the chemical list selection flag, Marked to Selected and
                    // SelectedForGf to IsSelectedForGf, while Excluded adds nothing. Any other
                    // value throws, which aborts building the whole view.
                    foreach (var attribute in stateViewDataPoint.SelectionAttributes)
                    {
                        switch (attribute)
                        {
                            case EnGfStateViewSelectionNotation.None:
                                point.AddState(PointState.IsChemicalListSelection);
                                break;
                            case EnGfStateViewSelectionNotation.SelectedForGf:
                                point.AddState(PointState.IsSelectedForGf);
                                break;
                            case EnGfStateViewSelectionNotation.Excluded:
                                break;
                            case EnGfStateViewSelectionNotation.Marked:
                                point.AddState(PointState.Selected);
                                break;
                            default:
                                throw new ArgumentOutOfRangeException();
                        }
                        if (attribute == EnGfStateViewSelectionNotation.SelectedForGf)
                        {
                            point.AddState(PointState.IsSelectedForGf);
                        }
                    }
                    // Each of the three recognised chemical notations adds its matching flag, and
                    // any other notation is ignored.
                    foreach (var chemicalAttribute in stateViewDataPoint.ChemicalAttributes)
                    {
                        if (chemicalAttribute == EnGfStateViewChemicalNotation.IsClosestToChemicalInList)
                        {
                            point.AddState(PointState.IsClosestToChemicalInList);
                        }
                        if (chemicalAttribute == EnGfStateViewChemicalNotation.IsFrontierOfChemicalInList)
                        {
                            point.AddState(PointState.IsFrontierOfChemicalInList);
                        }
                        if (chemicalAttribute == EnGfStateViewChemicalNotation.IsTrainingPredictionOfChemicalInList)
                        {
                            point.AddState(PointState.IsTrainingPredictionOfChemicalInList);
                        }
                    }
                    // The list type belongs to the series, so every point in it gets the same
                    // flag. VodkaDataGpFitCalcEntry adds two flags, and unlisted types add none.
                    switch (dataSerie.ChemListType)
                    {
                        case EnGfStateViewChemListType.VodkaDataGpFitCalcEntry:
                            point.AddState(PointState.HasVodkaData);
                            point.AddState(PointState.IsInCalcEntry);
                            break;
                        case EnGfStateViewChemListType.CalcEntry:
                            point.AddState(PointState.IsInCalcEntry);
                            break;
                        case EnGfStateViewChemListType.DataGap:
                            point.AddState(PointState.IsInDataGap);
                            break;
                        case EnGfStateViewChemListType.IntermediateChemList:
                            point.AddState(PointState.IsInIntermediateChemList);
                            break;
                        case EnGfStateViewChemListType.OptionalList:
                            point.AddState(PointState.IsInOptionalGfList);
                            break;
                        case EnGfStateViewChemListType.Fit:
                            point.AddState(PointState.IsInFit);
                            break;
                        default:
                            break;
                    }

                    dataPoints.Add(point);
                }
            }

            return dataPoints;
        }
    }
}
