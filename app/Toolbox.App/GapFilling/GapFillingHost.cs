using System;
using System.Collections.Concurrent;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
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

namespace Toolbox.App.GapFilling
{
    /// <summary>
    /// Shows a gap filling session in the gap filling region: makes the gap filling list of the selected cell's list for
    /// its chemical and endpoint, shows it in a <see cref="GapFillingSessionControl"/> with views made from the list's
    /// state, makes the views anew whenever the state is, and puts an accepted prediction into the data matrix through
    /// the client.
    /// </summary>
    [Export(typeof(IGapFillingControlManipulator))]
    public class GapFillingHost : IGapFillingControlManipulator
    {
        /// <summary>
        /// The message the code base shows when a job needs the data matrix's selected cell and none is selected
        /// (the report module's "MessageBox.Report.NoSelectedCell")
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
        /// Where the session control is shown
        /// </summary>
        public ContentControl Region { get; set; }

        public IRibbonTab Tab { get; private set; }

        public IDataFilterDialog DataFilterDialog { get; } = new GapFillingDataFilterDialog();

        public void SetTab(IRibbonTab ribbonTab)
        {
            Tab = ribbonTab;
        }

        /// <summary>
        /// Starts a session on the cell: its list is the category, its chemical the target, its row the endpoint
        /// </summary>
        public async Task StartAsync(DataMatrixCell cell)
        {
            if (cell?.Chemical == null || cell.ResultProducer == null || cell.List == null)
            {
                DialogService.ShowMessage(NoSelectedCellMessage, Caption, null, TextAlignment.Center);
                return;
            }

            var client = ClientService.Client;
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
        /// Shows the list's state in the session control (made once, then given each new state)
        /// </summary>
        public async Task ShowAsync(IGapFillingStateList list)
        {
            await list.ActiveGapFillingSession.MakeViewsAsync(list, null);
            if (control == null)
            {
                control = Container.GetExportedValue<GapFillingSessionControl>();
                control.PredictionAccepted += OnPredictionAccepted;
                control.ApproachChangeRequested += OnApproachChangeRequested;
                control.SubcategorizeRequested += async (sender, e) => await GapFillingSubcategorize((IGapFillingStateList)e.ChemicalList);
            }

            list.ActiveGapFillingSession.ViewControl = control;
            if (control.ViewModel != null)
                control.ViewModel.InvalidateViews -= OnInvalidateViews;
            var calculators = new ConcurrentBag<Descriptor>(GapFillingViews.Calculators(ClientService.Client));
            control.DataSource = new CoordinationControlSource(GapFillingViews.Build(list, ClientService.Client), list, calculators);
            if (control.ViewModel != null)
            {
                control.ViewModel.InvalidateViews -= OnInvalidateViews;
                control.ViewModel.InvalidateViews += OnInvalidateViews;
            }

            if (Region != null)
                Region.Content = control;
        }

        public void ClearState(IGapFillingStateList list)
        {
            list?.ActiveGapFillingSession.EmptyStates(list);
            if (Region != null)
                Region.Content = null;
        }

        /// <summary>
        /// Shows the session's list; <paramref name="onFinish"/> runs once its prediction is accepted
        /// </summary>
        public async Task RegisterForPrediction(IGapFillingSession session, IGapFillingStateList list, Func<Task<bool>> onFinish)
        {
            onPredictionAccepted = onFinish;
            await ShowAsync(list);
        }

        /// <summary>
        /// Makes a subcategory of the chemicals left in the state (named by the user) and starts a gap filling on it
        /// </summary>
        public async Task GapFillingSubcategorize(IGapFillingStateList gfList)
        {
            if (!DialogService.RequestInput(Caption, "Subcategory", $"{gfList.Caption} (subcategory)", out string name) || string.IsNullOrWhiteSpace(name))
                return;

            var client = ClientService.Client;
            var view = gfList.GfView?.OfType<RENDALOR.Toolbox.CS.Declarations.GapFilling.Views.GfStateViewDataPoints>().FirstOrDefault();
            var left = view?.DataSeries.SelectMany(s => s.Points).Select(p => p.ChemId).Distinct().Select(gfList.GetChemicalById).Where(c => c != null).ToList();
            if (left == null || left.Count == 0)
                return;

            var category = await client.CreateSubListAsync(name, ChemListType.UserSelection, string.Empty, gfList.Document, gfList, left);
            var entry = gfList.StateEntryOption;
            var list = await client.CreateGapFillingListAsync(category, gfList.TargetChemical.ChemRef, entry.EndpointPath, entry.XDescriptors.First().Item1.Name,
                entry.PredictionOptions.approach);
            await ShowAsync(list);
        }

        /// <summary>
        /// The state was made anew: its views are made and shown
        /// </summary>
        private async void OnInvalidateViews(object sender, GapFillViewsEventArg e)
        {
            try
            {
                await Application.Current.Dispatcher.InvokeAsync(async () => await ShowAsync(e.GapFillList)).Task.Unwrap();
            }
            catch (InvalidOperationException exception)
            {
                DialogService.ShowMessage(exception.Message, Caption, null, TextAlignment.Center);
            }
        }

        /// <summary>
        /// The user accepted the prediction: the session puts it into the target's data, which the data matrix shows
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

            if (onPredictionAccepted != null)
                await onPredictionAccepted();
        }

        private async void OnApproachChangeRequested(object sender, GapFillingApproachEventArgs e)
        {
            var list = (IGapFillingStateList)e.ChemicalList;
            var result = await list.ActiveGapFillingSession.ChangeGapFillingApproach(list, e.NewApproach);
            if (!result.Success)
                DialogService.ShowMessage(result.ErrorMessage, Caption, null, TextAlignment.Center);
        }

        /// <summary>
        /// The data filter of a gap filling (the session takes all the data of the category)
        /// </summary>
        private sealed class GapFillingDataFilterDialog : IDataFilterDialog
        {
        }
    }
}
