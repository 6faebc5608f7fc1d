using Toolbox.Docking.Api.Objects;
using Toolbox.General.Data;
using Toolbox.General.EndpointTree;
using Toolbox.General.Server;

namespace RENDALOR.Toolbox.CS.Declarations.Results
{
    /// <summary>
    /// A value predicted for a chemical (by a QSAR or a workflow), with the chemical's status in the model's domain.
    /// </summary>
    public class PredictionDataPoint : DataPoint, IPredictionDataPoint
    {
        public PredictionDataPoint(int id, IData data, DataType dataType, IDesignation metaData, TbDomainStatus domainStatus, TbObjectId domainId)
            : base(data, dataType, metaData)
        {
            Id = id;
            DomainStatus = domainStatus;
            DomainId = domainId;
        }

        public int Id { get; }

        public TbDomainStatus DomainStatus { get; }

        /// <summary>
        /// Gets the domain the status was found in.
        /// </summary>
        public TbObjectId DomainId { get; }
    }
}
