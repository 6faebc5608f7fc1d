using System;
using System.Collections.Generic;
using Toolbox.General.Data;
using Toolbox.General.Predictions;

namespace RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.GapFilling
{
    /// <summary>
    /// Makes the gap filling state of a list: the data of the list's chemicals on an endpoint against a
    /// descriptor, and the prediction of the target's value by the approach.
    /// </summary>
    public class SessionGapFillingStateParameters : SessionListParameters
    {
        public SessionGapFillingStateParameters(int documentId, int listId)
            : base(documentId, listId)
        {
        }

        public Guid TargetId { get; set; }

        /// <summary>
        /// Gets or sets the endpoint whose data are predicted (its path in the endpoint tree).
        /// </summary>
        public List<string> EndpointPath { get; set; } = new List<string>();

        /// <summary>
        /// Gets or sets the descriptors (the first is drawn against the endpoint).
        /// </summary>
        public List<string> Descriptors { get; set; } = new List<string>();

        /// <summary>
        /// Gets or sets the units the descriptors' values are given in, one for each descriptor (empty: the descriptor's own unit).
        /// </summary>
        public List<string> DescriptorUnits { get; set; } = new List<string>();

        public ToolboxPredictionApproach Approach { get; set; }

        /// <summary>
        /// Gets or sets the number of nearest analogues a read-across takes.
        /// </summary>
        public int Neighbours { get; set; } = 5;

        public double ConfidenceLevel { get; set; } = 0.95;

        /// <summary>
        /// Gets or sets a value indicating whether the target's own data take part in the prediction.
        /// </summary>
        public bool UseTargetData { get; set; }

        /// <summary>
        /// Gets or sets the data removed from the state.
        /// </summary>
        public List<int> RemovedDataIds { get; set; } = new List<int>();

        /// <summary>
        /// Gets or sets a value indicating whether the leave-one-out Q2 of the model is calculated.
        /// </summary>
        public bool CalculateQ2 { get; set; }

        /// <summary>
        /// Gets or sets how several values of a chemical on the endpoint are put together (None: each value is a point).
        /// </summary>
        public DataAggregationType Aggregation { get; set; }

        /// <summary>
        /// Gets or sets the endpoint whose data make the applicability domain (only chemicals with data on it are taken), or empty.
        /// </summary>
        public List<string> DomainEndpointPath { get; set; } = new List<string>();
    }
}
