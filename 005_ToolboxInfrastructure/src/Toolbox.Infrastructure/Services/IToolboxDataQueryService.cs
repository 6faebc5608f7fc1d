using RENDALOR.Queries.Definitions.DataQuery.Services;

namespace Toolbox.Infrastructure.Services
{
    /// <summary>
    /// The data query service of the program (exported by the input module).
    /// </summary>
    public interface IToolboxDataQueryService : IDataQueryService
    {
    }
}
