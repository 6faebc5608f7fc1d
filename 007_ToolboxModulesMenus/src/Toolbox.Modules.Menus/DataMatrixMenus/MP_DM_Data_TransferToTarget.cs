/*
 * Adds a context-menu command to data-matrix cells that runs a simple read-across from a data
 * point of the cell's chemical. The command is offered only when the list has a target chemical
 * other than that chemical. The Context property must be set before MenuItems is used. The command
 * calls LoadData when CanLoadData holds. LoadData gets a data filter for the cell's chemical and
 * endpoint, lets the user pick one point if several remain, builds read-across options from client
 * settings, runs the session action and reports the outcome in a dialog.
 */
using RENDALOR.Localization;
using RENDALOR.Toolbox.CS.Declarations.DataFilter;
using RENDALOR.Toolbox.CS.Declarations.Results;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.SimpleReadAcross;
using RENDALOR.UI.WPF.Tools.Commands;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Toolbox.Client.Declarations;
using Toolbox.Docking.Client.Services;
using Toolbox.General.EndpointTree;
using Toolbox.General.EndpointTree.Endpoint;
using Toolbox.Infrastructure;
using Toolbox.Infrastructure.Generic;
using Toolbox.Infrastructure.MenuContexts;
using Toolbox.Infrastructure.Services;
using Toolbox.Modules.DataMatrix;

namespace Toolbox.Modules.Menus.DataMatrixMenus
{
    /// <summary>
    /// NonShared gives each import its own instance, so the Context set on one instance is never
    /// seen by another.
    /// </summary>
    [Export(typeof(IMenuItemsProvider<DM_DataCellContext>))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class MP_DM_Data_TransferToTarget : IMenuItemsProvider<DM_DataCellContext>
    {
        public int Order => 100;

        public DM_DataCellContext Context { get; set; }

        /// <summary>
        /// Wraps a data point result with its display text, which is formatted once in the
        /// constructor. ToString returns that cached text, so a selection list that shows items by
        /// ToString displays the formatted result.
        /// </summary>
        private class DataPointSelection
        {
            public readonly ToolboxDataPointResult dataPointResult;

            private readonly string selectionString;

            public DataPointSelection(ToolboxDataPointResult dataPointResult, IChemical chemical, IResultProducer resultProducer, IResultFormatter resultFormatter)
            {
                this.dataPointResult = dataPointResult;
                this.selectionString = dataPointResult.GetText(chemical, resultProducer, resultFormatter);
            }

            public override string ToString()
            {
                return selectionString;
            }
        }

        #region Services

        [Import]
        public IDialogService DialogService { get; set; }

        [Import]
        public IToolboxClientService ClientService { get; set; }

        [Import]
        public Toolbox.Client.Declarations.Services.IDataUseService DataUseService { get; set; }
        #endregion

        public IEnumerable<object> MenuItems
        {
            get
            {
                var list = new List<object>();

                // The ActionCommand is given CanLoadData as its availability check and LoadData as
                // its action.
                MenuItem menuItem = new MenuItem()
                {
                    Header = Properties.Lang.ResourceManager.Translate("MenuItem.TransferToTarget"),
                    Command = new ActionCommand(LoadData, CanLoadData),
                    Icon = MenuItemsIconProvider.GetMenuItemIcon("Transfer to target")
                };

                list.Add(menuItem);

                return list;
            }
        }

        private async void LoadData()
        {
            // The request covers only this cell's endpoint and the ChemRef id of this cell's
            // chemical. CanLoadData already requires ResultProducer to be an ITreeNodeEndpoint, so
            // the cast passes it through rather than null.
            var retrieveResult = await DataUseService.GetDatDataDistribution(Context.List, new[] { Context.ResultProducer as ITreeNodeEndpoint }, true, true, true, null, true, null,
                new List<Guid>() { Context.Chemical.ChemRef.Id }, false, false);

            var dataFilter = retrieveResult?.Options;

            // A missing result or missing options ends the command silently, with no message.
            if (dataFilter == null)
                return;

            if (dataFilter.RemainingDataIds.Count == 0)
            {
                DialogService.ShowMessage(Properties.Lang.ResourceManager.Translate("NoDataPoints"), Properties.Lang.ResourceManager.Translate("Message.Warning"), textAlignment: TextAlignment.Center);
                return;
            }
            else if (dataFilter.RemainingDataIds.Count > 1)
            {
                var formatter = ClientService.Client.GetResultFormatter(null, true, int.MaxValue, true, false);

                // Selections are built for every data point of the chemical, but the dialog below
                // is offered only those whose DataId is still in RemainingDataIds.
                var dataPointSelections = Context.ResultProducer.GetResults(Context.Chemical, true)
                    .Where(r => r is ToolboxDataPointResult).Cast<ToolboxDataPointResult>()
                    .Select(dataPointResult => new DataPointSelection(dataPointResult, Context.Chemical, Context.ResultProducer, formatter)).ToList();

                object selectedPoint = null;
                DialogService.SelectOne(Properties.Lang.ResourceManager.Translate("SelectDataPoints"), "SingleSelection_Radio",
                    dataPointSelections.Where(dp => dataFilter.RemainingDataIds.Contains(dp.dataPointResult.DataId)),
                    ref selectedPoint);

                // A null selection means the user made no choice, so nothing is run.
                if (selectedPoint == null)
                    return;

                var selectedDataPointList = new List<DataPointSelection>()
                {
                    (DataPointSelection) selectedPoint
                };

                // DataPointSelection does not override Equals, so Except compares references. This
                // works because the chosen object comes from dataPointSelections itself. For
                // example, with points A, B and C and B chosen, A and C remain.
                var nonSelectedDataPoints = dataPointSelections.Except(selectedDataPointList);

                // The filter is rewritten so the chosen point's id is passed as the selected id.
                // The other points' ids and the chemical's id are passed alongside it.
                dataFilter.SetRemainingIds(new List<Guid>(), nonSelectedDataPoints.Select(n => n.dataPointResult.DataId), new List<Guid>() { Context.Chemical.Id }, selectedDataPointList.Select(s => s.dataPointResult.DataId));
            }

            // With exactly one remaining id the dialog is skipped and the filter is used as the
            // service returned it.
            var gfOptions = new RENDALOR.Toolbox.CS.Declarations.GapFilling.EntryOptions.GFStateEntryOptions(
                Toolbox.General.Predictions.ToolboxPredictionApproach.ReadAcross, dataFilter);

            var raClientOptions = ClientService.Client.ClientOptions.GapFilling.CalculationOptions.ReadAcross;

            // The aggregation type depends on the value type of the filter's selected unit. The
            // neighbour count comes straight from the client's read-across settings.
            gfOptions.PredictionOptions.approachOptions = new RENDALOR.Toolbox.CS.Declarations.GapFilling.Options.GFReadAcrossOptions(
                raClientOptions.GetAggregationType(dataFilter.SelectedUnit.ValueType), raClientOptions.NearestNeighbours)
            {
                IsSimpleReadAcross = true
            };

            var parameters = new MakeSimpleReadAcrossAPIParameters(Context.Chemical, Context.ResultProducer.Id, Context.Chemical.Id, gfOptions);
            var apiCallResult = await ClientService.Client.
                ExecuteSessionActionAsync<MakeSimpleReadAcrossAPIParameters, MakeSimpleReadAcrossAPIResult>(Properties.Lang.ResourceManager.Translate("Action.SimpleRA"), Context.Chemical.Document, Context.Chemical.List, parameters);

            // An error message takes precedence over a warning. Success is reported only when both
            // messages are empty.
            if (!string.IsNullOrEmpty(apiCallResult.ErrorMessage))
                DialogService.ShowMessage(apiCallResult.ErrorMessage, Properties.Lang.ResourceManager.Translate("Message.Error"), textAlignment: TextAlignment.Center);
            else if (!string.IsNullOrEmpty(apiCallResult.WarningMessage))
                DialogService.ShowMessage(apiCallResult.WarningMessage, Properties.Lang.ResourceManager.Translate("Message.Information"), textAlignment: TextAlignment.Center);
            else
                DialogService.ShowMessage(Properties.Lang.ResourceManager.Translate("CreatingPredictionSuccess"), Properties.Lang.ResourceManager.Translate("Message.Success"), textAlignment: TextAlignment.Center);
        }

        private bool CanLoadData()
        {
            // The conditions are checked left to right, so ResultProducer is tested for null
            // before its captions and type are read. The command is refused if any path caption
            // equals "Observed metabolism", if the list has no target chemical, if the target is
            // this cell's chemical, or if there are no data points.
            return Context.ResultProducer != null && Context.ResultProducer.PathCaptions.All(c => !c.Equals("Observed metabolism")) && Context.List.TargetChemical != null && !Context.Chemical.Equals(Context.List.TargetChemical) && Context.ResultProducer is ITreeNodeEndpoint && GetDataPointResults().Any();
        }

        private IEnumerable<ToolboxDataPointResult> GetDataPointResults()
        {
            // A null result set becomes an empty list, so Any() in CanLoadData returns false
            // instead of throwing.
            return Context.ResultProducer.GetResults(Context.Chemical, true)?.Where(r => r is ToolboxDataPointResult).Cast<ToolboxDataPointResult>() ?? new List<ToolboxDataPointResult>();
        }
    }
}
