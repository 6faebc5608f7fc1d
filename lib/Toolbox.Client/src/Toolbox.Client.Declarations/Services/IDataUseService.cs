using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RENDALOR.Toolbox.CS.Declarations.DataFilter;
using Toolbox.General.EndpointTree.Endpoint;

namespace Toolbox.Client.Declarations.Services
{
    /// <summary>
    /// Lets the user choose the data of endpoints to use (units, data points) from their distribution over a list.
    /// </summary>
    public interface IDataUseService
    {
        /// <summary>
        /// The data of <paramref name="endpoints"/> for the chemicals of <paramref name="list"/> (or only <paramref name="chemicalIds"/>),
        /// filtered as the user chooses; null when the user cancels.
        /// </summary>
        Task<DataDistributionResult> GetDatDataDistribution(IChemicalList list, IEnumerable<ITreeNodeEndpoint> endpoints,
            bool showDialog = true, bool includeMeasured = true, bool includePredicted = true, DataFilterOptions initialFilter = null,
            bool singleUnit = true, string caption = null, IEnumerable<Guid> chemicalIds = null, bool includeTarget = false,
            bool aggregated = false);
    }

    /// <summary>
    /// The data chosen with <see cref="IDataUseService"/>.
    /// </summary>
    public class DataDistributionResult
    {
        public DataDistributionResult(DataFilterOptions options)
        {
            Options = options;
        }

        public DataFilterOptions Options { get; }
    }
}
