using System;
using System.Collections.Generic;
using Toolbox.General.Predictions;

namespace RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.GapFilling
{
    /// <summary>
    /// Puts the accepted prediction of a gap filling into the target's data on the endpoint.
    /// </summary>
    public class SessionAcceptPredictionParameters : SessionListParameters
    {
        public SessionAcceptPredictionParameters(int documentId, int listId, Guid targetId, List<string> endpointPath, double value)
            : base(documentId, listId)
        {
            TargetId = targetId;
            EndpointPath = endpointPath;
            Value = value;
        }

        public Guid TargetId { get; }

        public List<string> EndpointPath { get; }

        public double Value { get; }

        /// <summary>
        /// Gets or sets the approach that made the prediction.
        /// </summary>
        public ToolboxPredictionApproach Approach { get; set; }
    }
}
