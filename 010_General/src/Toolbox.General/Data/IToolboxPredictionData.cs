/*
 * Identified data that also flags private data and exposes a domain status and a domain id.
 */
using Toolbox.Docking.Api.Objects;

namespace Toolbox.General.Data
{
    public interface IToolboxPredictionData : IDataWithId
    {
        bool ContainsPrivateData { get; }
        TbDomainStatus DomainResult { get; }
        TbObjectId DomainId { get; }
    }
}
