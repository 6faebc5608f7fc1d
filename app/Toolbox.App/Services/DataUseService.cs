/*
 * Gathers the data point results that the given endpoints produce for a list's chemicals and lets
 * the user narrow them, first to one unit and then to chosen points, through the dialog service.
 * It returns the kept unit, chemical ids and data ids as filter options. DataPoint wraps each
 * result with its display text, and UnitChoice groups the points of one unit, so the selection
 * dialogs can show both through ToString. A cancelled dialog ends the call with a null result. The
 * returned task has already completed when it is handed back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Threading.Tasks;
using RENDALOR.Toolbox.CS.Declarations.DataFilter;
using RENDALOR.Toolbox.CS.Declarations.Results;
using Toolbox.Client.Declarations;
using Toolbox.Client.Declarations.Services;
using Toolbox.General.EndpointTree.Endpoint;
using Toolbox.Infrastructure.Generic;
using Toolbox.Infrastructure.Services;

namespace Toolbox.App.Services
{
    /// <summary>
    /// The data of endpoints over the chemicals of a list, read through the client: the user chooses the unit (when one is
    /// asked for and the data have several) and the data points to use.
    /// </summary>
    [Export(typeof(IDataUseService))]
    public class DataUseService : IDataUseService
    {
        [Import]
        public IToolboxClientService ClientService { get; set; }

        [Import]
        public IDialogService DialogService { get; set; }

        public Task<DataDistributionResult> GetDatDataDistribution(IChemicalList list, IEnumerable<ITreeNodeEndpoint> endpoints,
            bool showDialog = true, bool includeMeasured = true, bool includePredicted = true, DataFilterOptions initialFilter = null,
            bool singleUnit = true, string caption = null, IEnumerable<Guid> chemicalIds = null, bool includeTarget = false,
            bool aggregated = false)
        {
            caption ??= "Data to use";
            // A null id list keeps every chemical. The list is materialised once because Contains
            // runs for each chemical.
            var ids = chemicalIds?.ToList();
            // Chemicals are read by index from 0 to Count − 1. The list's target chemical is
            // dropped unless includeTarget is set.
            var chemicals = Enumerable.Range(0, list.Count).Select(list.Chemical)
                .Where(c => (ids == null || ids.Contains(c.Id)) && (includeTarget || !c.Equals(list.TargetChemical)));
            // Only endpoints that produce results count, and only their ToolboxDataPointResult
            // results. A prediction is kept when includePredicted is set, and a measured value
            // when includeMeasured is set.
            var points = chemicals.SelectMany(c => endpoints.OfType<IResultProducer>()
                    .SelectMany(e => e.GetResults(c, aggregated).OfType<ToolboxDataPointResult>().Select(r => new DataPoint(c, e, r, ClientService.Client.GetResultFormatter()))))
                .Where(p => p.Result.IsPrediction ? includePredicted : includeMeasured)
                .ToList();

            // Points are grouped by the full text of their unit, with points that have no unit
            // forming one group under a null key. The largest group comes first: with 5 points in
            // one unit and 2 in another, the first choice holds 5 and starts selected.
            var units = points.GroupBy(p => p.Result.Data.Unit?.FullString).OrderByDescending(g => g.Count()).Select(g => new UnitChoice(g)).ToList<object>();
            object unit = units.FirstOrDefault();
            // The unit dialog opens only when a single unit is required, dialogs are allowed and
            // there are at least two units. Otherwise the largest group is taken without asking.
            if (singleUnit && showDialog && units.Count > 1 && !DialogService.SelectOne(caption, SingleSelectionType.List, units, ref unit))
            {
                return Task.FromResult<DataDistributionResult>(null);
            }

            // With no points there is no unit choice, so an empty list is used and the point
            // dialog below is skipped.
            var inUnit = singleUnit ? (unit as UnitChoice)?.Points ?? new List<DataPoint>() : points;
            // An initial filter preselects only the points whose data ids it still holds; without
            // one, every point starts selected.
            IEnumerable<object> chosen = inUnit.Where(p => initialFilter == null || initialFilter.RemainingDataIds.Contains(p.Result.DataId)).ToList();
            if (showDialog && inUnit.Count > 0 && !DialogService.SelectMany(caption, "MultipleSelection_List", inUnit, ref chosen))
            {
                return Task.FromResult<DataDistributionResult>(null);
            }

            var kept = chosen.Cast<DataPoint>().ToList();
            // The unit comes from the first kept point, so it is null when nothing is kept.
            // Chemical ids are made distinct, while every data id is kept.
            var options = new DataFilterOptions(kept.FirstOrDefault()?.Result.Data.Unit, kept.Select(p => p.Chemical.Id).Distinct(), kept.Select(p => p.Result.DataId));
            return Task.FromResult(new DataDistributionResult(options));
        }

        /// <summary>
        /// A data point of a chemical in a row, shown by its text.
        /// </summary>
        private class DataPoint
        {
            private readonly string text;

            public DataPoint(IChemical chemical, IResultProducer producer, ToolboxDataPointResult result, IResultFormatter formatter)
            {
                Chemical = chemical;
                Result = result;
                // The text is built once here and is what the selection lists show through
                // ToString.
                this.text = $"{chemical.Names.FirstOrDefault()}, {producer.Caption}: {formatter.Format(new[] { result }, chemical.RSmiles)}";
            }

            public IChemical Chemical { get; }

            public ToolboxDataPointResult Result { get; }

            public override string ToString() => this.text;
        }

        /// <summary>
        /// A unit to choose, with its data points.
        /// </summary>
        private class UnitChoice
        {
            public UnitChoice(IGrouping<string, DataPoint> points)
            {
                Points = points.ToList();
                // Points are materialised first, so the count in the name matches the list that
                // Points hands back.
                Name = $"{points.Key} ({Points.Count} data points)";
            }

            public List<DataPoint> Points { get; }

            private string Name { get; }

            public override string ToString() => Name;
        }
    }
}
