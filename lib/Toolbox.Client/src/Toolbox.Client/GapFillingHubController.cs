/*
 * Offers the gap filling tools their choices of data sources, built from the client's lists of
 * toolbox objects and returned as tasks that are already complete, so no server call is made.
 * Calculators and QSARs become descriptor options through the shared Options helper. That helper
 * carries each object's caption, its Guid as identifier and a DataUseOptions flag that says how
 * the source is used. RequestNewState does not act on a request; it only records the last one in
 * LastStateRequest for others to read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using RENDALOR.Toolbox.CS.Declarations.GapFilling.Options;
using RENDALOR.Toolbox.CS.Declarations.ToolboxObjectsMetadata;
using Toolbox.Client.Declarations;
using Toolbox.Client.Declarations.GapFilling.Services;
using Toolbox.General.Predictions;

namespace Toolbox.Client
{
    /// <summary>
    /// The data sources of a gap filling from the client's toolbox objects: the calculators give descriptors, the
    /// databases are the stores, the QSARs are the QSAR methods, the approaches the model forms.
    /// </summary>
    public class GapFillingHubController : IGapFillingHubController
    {
        private readonly IToolboxClient _client;

        public GapFillingHubController(IToolboxClient client)
        {
            _client = client;
        }

        /// <summary>
        /// Gets the last new state asked for: its destination and values.
        /// </summary>
        public Tuple<string, Dictionary<string, object>> LastStateRequest { get; private set; }

        public Task<IEnumerable<KeyValuePair<GfDataSourceInfo, GfDataSourceOptions>>> GetListOfDataSourceProfilersAsync(EnGfProfilerType type)
        {
            // The type is a flag set, so any overlap with Descriptors or PropertiesDescriptors
            // gives every calculator; a type of PropertiesDescriptors alone still lists them all.
            // Any other type gives an empty sequence.
            var sources = (type & (EnGfProfilerType.Descriptors | EnGfProfilerType.PropertiesDescriptors)) != 0
                ? _client.Calculators.Select(c => new KeyValuePair<GfDataSourceInfo, GfDataSourceOptions>(new GfDataSourceInfo(c.Caption, null), Options(c, DataUseOptions.Client)))
                : Enumerable.Empty<KeyValuePair<GfDataSourceInfo, GfDataSourceOptions>>();
            // ToList runs the query now, so the task holds a fixed snapshot of the calculators and
            // not a query that runs again on each enumeration.
            return Task.FromResult<IEnumerable<KeyValuePair<GfDataSourceInfo, GfDataSourceOptions>>>(sources.ToList());
        }

        /// <summary>
        /// Every database object of the client becomes a store, named by its caption, with no
        /// further details.
        /// </summary>
        public Task<IEnumerable<GfDataSourceInfo>> GetListOfDataSourceStoresAsync(EnDataSourceStoreKind kind) =>
            Task.FromResult<IEnumerable<GfDataSourceInfo>>(_client.ToolboxObjects.OfType<DatabaseToolboxObjectInfo>().Select(d => new GfDataSourceInfo(d.Caption, null)).ToList());

        public IEnumerable<KeyValuePair<string, GfDataSourceOptions>> GetQmrfStateDescriptors(GfToolState state) =>
            Enumerable.Empty<KeyValuePair<string, GfDataSourceOptions>>();

        public Task<List<KeyValuePair<GfDataSourceOptions, string>>> GetListOfQsarMethodsAsync() =>
            Task.FromResult(_client.Qsars.Select(q => new KeyValuePair<GfDataSourceOptions, string>(Options(q, DataUseOptions.QmrfReference), q.Caption)).ToList());

        /// <summary>
        /// Read-across and trend analysis are the two forms offered; each option's name and its
        /// display text are the approach's enum name.
        /// </summary>
        public IEnumerable<KeyValuePair<GfDataSourceOptions, string>> GetListOfQsarForms() =>
            new[] { ToolboxPredictionApproach.ReadAcross, ToolboxPredictionApproach.TrendAnalysis }
                .Select(a => new KeyValuePair<GfDataSourceOptions, string>(new GfDataSourceOptions(EnGfDataSourceType.Descriptor, a.ToString(), new GfDataOptions()), a.ToString()))
                .ToList();

        /// <summary>
        /// The model types are the same list as the QSAR forms.
        /// </summary>
        public Task<IEnumerable<KeyValuePair<GfDataSourceOptions, string>>> GetListOfModelTypesAsync() => Task.FromResult(GetListOfQsarForms());

        public Task<IReadOnlyList<string>> GetListOfHoldoutsAsync(object dataSource) => Task.FromResult<IReadOnlyList<string>>(new List<string>());

        public void RequestNewState(string destination, Dictionary<string, object> values, CancellationToken cancellation, string parameterPath, string parameterValue)
        {
            // Copies the values so that adding the parameter leaves the caller's dictionary
            // unchanged. The parameter overrides any value under the same path: values {a: 1} with
            // path "a" and value "2" are recorded as {a: "2"}.
            var all = new Dictionary<string, object>(values);
            if (parameterPath != null)
            {
                all[parameterPath] = parameterValue;
            }

            // Only the last request is kept; each call replaces the one before.
            LastStateRequest = Tuple.Create(destination, all);
        }

        /// <summary>
        /// Marks every source as a descriptor, with default data options and the object's Guid, so
        /// it can be found again by identity and not by caption.
        /// </summary>
        private static GfDataSourceOptions Options(ToolboxObjectInfo source, DataUseOptions use) =>
            new GfDataSourceOptions(EnGfDataSourceType.Descriptor, source.Caption, new GfDataOptions()) { DataUseType = (long)use, Identifier = source.Guid };
    }
}
