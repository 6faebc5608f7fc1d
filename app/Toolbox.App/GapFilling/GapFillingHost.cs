using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using RENDALOR.Toolbox.CS.Declarations.GapFilling.History;
using RENDALOR.Toolbox.CS.Declarations.GapFilling.Views;
using Toolbox.Client.Declarations;
using Toolbox.Client.Declarations.GapFilling;
using Toolbox.Client.Declarations.Services;
using Toolbox.General.ChemicalList;
using Toolbox.General.Predictions;
using Toolbox.Infrastructure.Declarations;
using Toolbox.Infrastructure.Ribbon;
using Toolbox.Infrastructure.Services;
using Toolbox.UI.WPF.Controls.GapFilling;
using Toolbox.UI.WPF.Controls.GapFilling.Custom_EventArgs;
using Toolbox.UI.WPF.Controls.GapFilling.Models;
using Toolbox.UI.WPF.Controls.GapFilling.ViewModels;

namespace Toolbox.App.GapFilling
{
    /// <summary>
    /// Shows a gap filling session in the gap filling region: makes the gap filling list of the selected cell's list for
    /// its chemical and endpoint, shows it in a <see cref="GapFillingSessionControl"/> with views made from the list's
    /// state, makes the views anew whenever the state is, and puts an accepted prediction into the data matrix through
    /// the client. It answers the control's requests: the details of data points, marking the data above the water
    /// solubility, and filtering the points.
    /// </summary>
    [Export(typeof(IGapFillingControlManipulator))]
    public class GapFillingHost : IGapFillingControlManipulator
    {
        /// <summary>
        /// The message the code base shows when an action needs the data matrix's selected cell and none is selected
        /// (the report module's "MessageBox.Report.NoSelectedCell").
        /// </summary>
        internal const string NoSelectedCellMessage = "No cell selected!";

        private const string Caption = "Data Gap Filling";

        private GapFillingSessionControl control;
        private Func<Task<bool>> onPredictionAccepted;

        [Import]
        public IToolboxClientService ClientService { get; set; }

        [Import]
        public IDialogService DialogService { get; set; }

        [Import]
        public CompositionContainer Container { get; set; }

        /// <summary>
        /// Gets or sets where the session control is shown.
        /// </summary>
        public ContentControl Region { get; set; }

        public IRibbonTab Tab { get; private set; }

        public IDataFilterDialog DataFilterDialog { get; } = new GapFillingDataFilterDialog();

        public void SetTab(IRibbonTab ribbonTab)
        {
            Tab = ribbonTab;
        }

        /// <summary>
        /// Starts a session on the cell: its list is the category, its chemical the target, its row the endpoint.
        /// </summary>
        public async Task StartAsync(DataMatrixCell cell)
        {
            // All three are needed: the list becomes the category, the chemical the target, and
            // the producer's path the endpoint.
            if (cell?.Chemical == null || cell.ResultProducer == null || cell.List == null)
            {
                DialogService.ShowMessage(NoSelectedCellMessage, Caption, null, TextAlignment.Center);
                return;
            }

            var client = ClientService.Client;
            // The descriptor is the caption of the client's first calculator, or null when the
            // client has none.
            var descriptor = client.Calculators.FirstOrDefault()?.Caption;
            try
            {
                var list = await client.CreateGapFillingListAsync(cell.List, cell.Chemical.ChemRef, cell.ResultProducer.FullPath, descriptor,
                    ToolboxPredictionApproach.ReadAcross);
                await ShowAsync(list);
            }
            catch (InvalidOperationException e)
            {
                DialogService.ShowMessage(e.Message, Caption, null, TextAlignment.Center);
            }
        }

        /// <summary>
        /// Shows the list's state in the session control (made once, then given each new state).
        /// </summary>
        public async Task ShowAsync(IGapFillingStateList list)
        {
            // Views are made before the data source is built from the list.
            await list.ActiveGapFillingSession.MakeViewsAsync(list, null);
            // The control is made once and reused. Its handlers are attached only here, so each is
            // attached once for the life of the host.
            if (control == null)
            {
                control = Container.GetExportedValue<GapFillingSessionControl>();
                control.PredictionAccepted += OnPredictionAccepted;
                control.ApproachChangeRequested += OnApproachChangeRequested;
                // This lambda can never be detached. That is harmless only while the control is
                // never replaced.
                control.SubcategorizeRequested += async (sender, e) =>
                {
                    try
                    {
                        await GapFillingSubcategorize((IGapFillingStateList)e.ChemicalList);
                    }
                    catch (InvalidOperationException exception)
                    {
                        DialogService.ShowMessage(exception.Message, Caption, null, TextAlignment.Center);
                    }
                };
                control.DetailsWindowForPointRequested += OnDetailsWindowForPointRequested;
                control.MarkByWsRequested += OnMarkByWsRequested;
                control.FilterPointsRequested += OnFilterPointsRequested;
            }

            list.ActiveGapFillingSession.ViewControl = control;
            if (control.ViewModel != null)
            {
                // Detached before the data source changes, so a view model left behind no longer
                // triggers a rebuild.
                control.ViewModel.InvalidateViews -= OnInvalidateViews;
            }

            var calculators = new ConcurrentBag<Descriptor>(GapFillingViews.Calculators(ClientService.Client));
            control.DataSource = new CoordinationControlSource(await GapFillingViews.BuildAsync(list, ClientService.Client,
                message => DialogService.ShowMessage(message, Caption, null, TextAlignment.Center)), list, calculators);
            if (control.ViewModel != null)
            {
                // Detaching first keeps the handler attached exactly once, even when setting the
                // data source kept the same view model.
                control.ViewModel.InvalidateViews -= OnInvalidateViews;
                control.ViewModel.InvalidateViews += OnInvalidateViews;
            }

            // Without a region the control is updated but not shown.
            if (Region != null)
            {
                Region.Content = control;
            }
        }

        public void ClearState(IGapFillingStateList list)
        {
            // A null list only clears the region.
            list?.ActiveGapFillingSession.EmptyStates(list);
            if (Region != null)
            {
                Region.Content = null;
            }
        }

        /// <summary>
        /// Shows the session's list; <paramref name="onFinish"/> runs once its prediction is accepted.
        /// </summary>
        public async Task RegisterForPrediction(IGapFillingSession session, IGapFillingStateList list, Func<Task<bool>> onFinish)
        {
            // Only one callback is kept. A later registration replaces it, and it stays set for
            // later acceptances too.
            onPredictionAccepted = onFinish;
            await ShowAsync(list);
        }

        /// <summary>
        /// Makes a subcategory of the chemicals left in the state (named by the user) and starts a gap filling on it.
        /// </summary>
        public async Task GapFillingSubcategorize(IGapFillingStateList gfList)
        {
            // Cancelling, or entering a blank name, does nothing.
            if (!DialogService.RequestInput(Caption, "Subcategory", $"{gfList.Caption} (subcategory)", out string name) || string.IsNullOrWhiteSpace(name))
            {
                return;
            }

            var client = ClientService.Client;
            var view = gfList.GfView?.OfType<RENDALOR.Toolbox.CS.Declarations.GapFilling.Views.GfStateViewDataPoints>().FirstOrDefault();
            // The chemicals left are those with a point in the first data-point view. Each id is
            // taken once, and ids with no chemical in the list are dropped.
            var left = view?.DataSeries.SelectMany(s => s.Points).Select(p => p.ChemId).Distinct().Select(gfList.GetChemicalById).Where(c => c != null).ToList();
            if (left == null || left.Count == 0)
            {
                return;
            }

            var category = await client.CreateSubListAsync(name, ChemListType.UserSelection, string.Empty, gfList.Document, gfList, left);
            if (category == null)
            {
                return;
            }

            var entry = gfList.StateEntryOption;
            // The new session keeps the state's endpoint, its first X descriptor and its approach.
            var list = await client.CreateGapFillingListAsync(category, gfList.TargetChemical.ChemRef, entry.EndpointPath, entry.XDescriptors.First().Item1.Name,
                entry.PredictionOptions.approach);
            await ShowAsync(list);
        }

        /// <summary>
        /// The state was made anew: its views are made and shown.
        /// </summary>
        private async void OnInvalidateViews(object sender, GapFillViewsEventArg e)
        {
            try
            {
                // ShowAsync is run on the dispatcher, and its task is unwrapped so that its
                // exceptions reach the catch below instead of being lost inside the inner task.
                await Application.Current.Dispatcher.InvokeAsync(async () => await ShowAsync(e.GapFillList)).Task.Unwrap();
            }
            catch (InvalidOperationException exception)
            {
                DialogService.ShowMessage(exception.Message, Caption, null, TextAlignment.Center);
            }
        }

        /// <summary>
        /// The user accepted the prediction: the session puts it into the target's data, which the data matrix shows.
        /// </summary>
        private async void OnPredictionAccepted(object sender, PredictionAcceptedEventArgs e)
        {
            var list = (IGapFillingStateList)e.ChemicalList;
            var result = await list.ActiveGapFillingSession.AcceptPrediction(list);
            if (!result.Success)
            {
                DialogService.ShowMessage(result.ErrorMessage, Caption, null, TextAlignment.Center);
                return;
            }

            // The callback runs only after a successful acceptance.
            if (onPredictionAccepted != null)
            {
                await onPredictionAccepted();
            }
        }

        private async void OnApproachChangeRequested(object sender, GapFillingApproachEventArgs e)
        {
            var list = (IGapFillingStateList)e.ChemicalList;
            var result = await list.ActiveGapFillingSession.ChangeGapFillingApproach(list, e.NewApproach);
            if (!result.Success)
            {
                DialogService.ShowMessage(result.ErrorMessage, Caption, null, TextAlignment.Center);
            }
        }

        /// <summary>
        /// Shows the details of the points, a row for each chemical; choosing a row focuses its points.
        /// </summary>
        private void OnDetailsWindowForPointRequested(object sender, ChemicalListSelectedPointsChangedEventArgs e)
        {
            var list = e.StateList;
            var viewModel = new DetailsViewModel(ids => control.SelectPointsByDataId(ids)) { Client = ClientService.Client, DialogService = DialogService, StateList = list };
            // One row per chemical. Points whose chemical is not in the list are skipped.
            foreach (var points in e.Points.GroupBy(p => p.ChemId))
            {
                var chemical = list.GetChemicalById(points.Key);
                if (chemical == null)
                {
                    continue;
                }

                var details = list.Chemical(list.IndexOfChem(chemical));
                viewModel.Structures.Add(new DataPointStructure
                {
                    ChemId = points.Key,
                    ChemIndex = list.IndexOfChem(chemical),
                    Name = details.Names.FirstOrDefault(),
                    CAS = details.Cas.ToString(),
                    SMILES = list.Smiles(chemical),
                    PointIds = points.Select(p => p.Id).ToList(),
                    EndpointReferences = points.Select(p => new EndpointSource
                    {
                        Endpoint = string.Join(" / ", list.StateEntryOption.EndpointPath),
                        Value = p.Y.ToString(CultureInfo.CurrentCulture),
                        Units = list.StateEntryOption.YDataOptions.Unit?.Unit
                    }).ToList()
                });
            }

            var window = new DataPointDetailsWindow { DataContext = viewModel, Owner = Application.Current.MainWindow };
            ((DataPointDetailsView)window.FindName("DataView")).DataSource = viewModel.Structures;
            window.SetReady();
            window.Show();
        }

        /// <summary>
        /// Marks the data points whose endpoint value is above the chemical's water solubility (the calculator asked for,
        /// else the client's water solubility calculator), in the endpoint's unit.
        /// </summary>
        private async void OnMarkByWsRequested(object sender, MarkByWsEventArgs e)
        {
            var list = (IGapFillingStateList)e.ChemicalList;
            // The requested calculator comes first. Otherwise the first client calculator whose
            // caption contains "solubility", in any case, is used.
            var calculator = e.WsCalculators.FirstOrDefault()
                             ?? ClientService.Client.Calculators.FirstOrDefault(c => c.Caption.IndexOf("solubility", StringComparison.OrdinalIgnoreCase) >= 0)?.Caption;
            if (calculator == null)
            {
                DialogService.ShowMessage("There is no water solubility calculator.", Caption, null, TextAlignment.Center);
                return;
            }

            var marked = new List<int>();
            try
            {
                // The descriptor is asked for in the endpoint's unit so that its values compare
                // with the points' Y values.
                var ws = Tuple.Create(calculator, list.StateEntryOption.YDataOptions.Unit, (string)null);
                foreach (var point in list.GfView.OfType<GfStateViewDataPoints>().SelectMany(v => v.DataSeries).SelectMany(s => s.Points).Where(p => p.Y.HasValue))
                {
                    // A point is marked when its chemical is among those whose descriptor value
                    // lies in the range double.MinValue to Y. For example, Y = 5 with a solubility
                    // of 3 marks the point. There is one query per point.
                    if ((await list.ActiveGapFillingSession.GetPointsByDescriptorRange(list, ws, double.MinValue, point.Y.Value)).Contains(point.ChemId))
                    {
                        marked.AddRange(point.DataIds);
                    }
                }
            }
            catch (InvalidOperationException exception)
            {
                DialogService.ShowMessage(exception.Message, Caption, null, TextAlignment.Center);
                return;
            }

            if (marked.Count == 0)
            {
                DialogService.ShowMessage($"No data point is above the {calculator} of its chemical.", Caption, null, TextAlignment.Center);
            }
            else
            {
                control.MarkNodesFromDataPointIds(marked, new GFStateFilterByParamValue(calculator));
            }
        }

        /// <summary>
        /// Lets the user choose the data points to keep (the state's data, each with its chemical and value, all taken under
        /// the test conditions of the endpoint's data); the others are marked, to be removed.
        /// </summary>
        private void OnFilterPointsRequested(object sender, ChemicalListDataPointEventArgs e)
        {
            var list = e.StateList;
            // Only points with at least one data id among the given ids are offered.
            var remaining = new HashSet<int>(e.DatapointIds);
            var points = list.GfView.OfType<GfStateViewDataPoints>().SelectMany(v => v.DataSeries).SelectMany(s => s.Points)
                .Where(p => p.DataIds.Any(remaining.Contains))
                .Select(p => new FilteredPoint(p, $"{list.Chemical(list.IndexOfChemId(p.ChemId)).Names.FirstOrDefault()}: {p.Y} {list.StateEntryOption.YDataOptions.Unit?.Unit}"))
                .ToList();
            IEnumerable<object> kept = points;
            // Every point starts as kept. Cancelling marks nothing.
            if (!DialogService.SelectMany(Caption, "Data points to keep", points, ref kept))
            {
                return;
            }

            // Except uses record value equality, meaning the same point and the same text. Every
            // data id of each point the user dropped is marked.
            var marked = points.Except(kept.Cast<FilteredPoint>()).SelectMany(p => p.Point.DataIds).ToList();
            if (marked.Count > 0)
            {
                control.MarkNodesFromDataPointIds(marked, new GFStateFilterByParamValue("Test conditions"));
            }
        }

        /// <summary>
        /// A data point offered to the filter, shown as its chemical and value.
        /// </summary>
        private sealed record FilteredPoint(GfStateViewDataPoint Point, string Text)
        {
            /// <summary>
            /// Replaces the record's generated ToString, which would list both members.
            /// </summary>
            public override string ToString() => Text;
        }

        /// <summary>
        /// The data filter of a gap filling (the session takes all the data of the category).
        /// </summary>
        private sealed class GapFillingDataFilterDialog : IDataFilterDialog
        {
        }
    }
}
