using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RENDALOR.Toolbox.CS.Declarations.GapFilling.History;
using RENDALOR.Toolbox.CS.Declarations.GapFilling.Options;
using RENDALOR.Toolbox.CS.Declarations.GapFilling.Views;
using RENDALOR.UoM.Interfaces;
using Toolbox.General.Predictions;

namespace Toolbox.Client.Declarations.GapFilling
{
    /// <summary>
    /// The gap filling session of a gap filling state list: each member makes the state anew on the server
    /// (other descriptors, data removed, another approach...) and brings the list's state in line.
    /// </summary>
    public interface IGapFillingSession
    {
        /// <summary>
        /// The state of a list of the session was made anew
        /// </summary>
        event EventHandler<GapFillListEventArg> InvalidateStateEvent;

        /// <summary>
        /// The prediction of a list of the session was accepted
        /// </summary>
        event EventHandler<GapFillListEventArg> PredictionAccepted;

        /// <summary>
        /// The control that shows the session
        /// </summary>
        IGapFillingSessionControl ViewControl { get; set; }

        Task<CreateStateResult> ChangeDescriptors(IGapFillingStateList list, IEnumerable<GfDataSourceOptions> descriptors);

        /// <summary>
        /// Builds the QSAR model of the list on the given descriptors (all of the state's when null)
        /// </summary>
        Task<CreateStateResult> BuildModel(IGapFillingStateList list, IEnumerable<GfDataSourceOptions> descriptors, bool restore = false);

        /// <summary>
        /// Removes the data with the given ids from the state, for the given reason
        /// </summary>
        Task<CreateStateResult> RemoveData(IGapFillingStateList list, List<int> dataIds, DataDistribution distribution, GFStateHistoryItem reason);

        /// <summary>
        /// The view of one descriptor against another
        /// </summary>
        Task<GfStateView> GetIntercorrelationView(IGapFillingStateList list, Tuple<string, IUnitInfo> x, Tuple<string, IUnitInfo> y, bool withPrediction);

        Task<CreateStateResult> ChangeGapFillingApproach(IGapFillingStateList list, ToolboxPredictionApproach approach);

        /// <summary>
        /// Uses the target's own data for the prediction, or stops using them
        /// </summary>
        Task<CreateStateResult> ChangeUsageOfTargetData(IGapFillingStateList list);

        Task<CreateStateResult> ChangeConfidenceLevel(IGapFillingStateList list, double confidenceLevel);

        /// <summary>
        /// Calculates the cross-validated Q2 of the model
        /// </summary>
        Task<CreateStateResult> CalculateQ2(IGapFillingStateList list);

        /// <summary>
        /// Puts the state's prediction into the target's data
        /// </summary>
        Task<CreateStateResult> AcceptPrediction(IGapFillingStateList list);

        /// <summary>
        /// The endpoint row of the data matrix whose data the list predicts
        /// </summary>
        IResultProducer EntryPertinenceRecord(IGapFillingStateList list);
    }

    /// <summary>
    /// A gap filling state shown as an item (of the document tree)
    /// </summary>
    public interface IGapFillingState
    {
    }
}
