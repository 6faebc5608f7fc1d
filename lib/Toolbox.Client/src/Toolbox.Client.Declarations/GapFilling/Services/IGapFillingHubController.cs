using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using RENDALOR.Toolbox.CS.Declarations.GapFilling.Options;

namespace Toolbox.Client.Declarations.GapFilling.Services
{
    /// <summary>
    /// The data sources, QSAR methods and model forms a gap filling can take, and the requests of new states.
    /// </summary>
    public interface IGapFillingHubController
    {
        /// <summary>
        /// The data sources of the profilers of the given kinds, each with the options to take its data.
        /// </summary>
        Task<IEnumerable<KeyValuePair<GfDataSourceInfo, GfDataSourceOptions>>> GetListOfDataSourceProfilersAsync(EnGfProfilerType type);

        /// <summary>
        /// The stores of data sources of the given kind.
        /// </summary>
        Task<IEnumerable<GfDataSourceInfo>> GetListOfDataSourceStoresAsync(EnDataSourceStoreKind kind);

        /// <summary>
        /// The descriptors of the QMRF of the state, by name.
        /// </summary>
        IEnumerable<KeyValuePair<string, GfDataSourceOptions>> GetQmrfStateDescriptors(GfToolState state);

        Task<List<KeyValuePair<GfDataSourceOptions, string>>> GetListOfQsarMethodsAsync();

        IEnumerable<KeyValuePair<GfDataSourceOptions, string>> GetListOfQsarForms();

        Task<IEnumerable<KeyValuePair<GfDataSourceOptions, string>>> GetListOfModelTypesAsync();

        /// <summary>
        /// The hold-out sets of a data source.
        /// </summary>
        Task<IReadOnlyList<string>> GetListOfHoldoutsAsync(object dataSource);

        /// <summary>
        /// Asks for a new state with the values given (and one parameter set to a text).
        /// </summary>
        void RequestNewState(string destination, Dictionary<string, object> values, CancellationToken cancellation, string parameterPath, string parameterValue);
    }
}
