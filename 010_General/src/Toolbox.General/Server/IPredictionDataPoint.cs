/*
 * Prediction data point adding an integer id, a domain status and the id of the domain object.
 */
using Toolbox.General.Data;
using Toolbox.General.Metadata;
using Toolbox.Docking.Api.Objects;

namespace Toolbox.General.Server
{
    public interface IPredictionDataPoint : IDataPoint
    {
        int Id { get; }

        TbDomainStatus DomainStatus { get; }

        TbObjectId DomainId { get; }
    }
}
