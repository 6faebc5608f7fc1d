using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RENDALOR.Toolbox.CS.Declarations.GapFilling.History;
using RENDALOR.Toolbox.CS.Declarations.GapFilling.Options;
using RENDALOR.Toolbox.CS.Declarations.GapFilling.Views;
using RENDALOR.Toolbox.CS.Declarations.DataFilter;
using RENDALOR.UoM.Interfaces;
using RENDALOR.Toolbox.CS.Declarations.GapFilling.EntryOptions;
using RENDALOR.Toolbox.CS.Declarations.ListCreateOptions;
using RENDALOR.Toolbox.CS.Declarations.Qsars.Layout;
using RENDALOR.UoM.Interfaces.SmoothConvert;
using Toolbox.General.Data;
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
        /// The state of a list of the session was made anew.
        /// </summary>
        event EventHandler<GapFillListEventArg> InvalidateStateEvent;

        /// <summary>
        /// The prediction of a list of the session was accepted.
        /// </summary>
        event EventHandler<GapFillListEventArg> PredictionAccepted;

        /// <summary>
        /// Gets or sets the control that shows the session.
        /// </summary>
        IGapFillingSessionControl ViewControl { get; set; }

        Task<CreateStateResult> ChangeDescriptors(IGapFillingStateList list, IEnumerable<GfDataSourceOptions> descriptors);

        /// <summary>
        /// Builds the QSAR model of the list on the given descriptors (all of the state's when null).
        /// </summary>
        Task<CreateStateResult> BuildModel(IGapFillingStateList list, IEnumerable<GfDataSourceOptions> descriptors, bool restore = false,
            DataAggregationType? aggregation = null);

        /// <summary>
        /// Removes the data with the given ids from the state, for the given reason.
        /// </summary>
        Task<CreateStateResult> RemoveData(IGapFillingStateList list, List<int> dataIds, DataDistribution distribution, GFStateHistoryItem reason);

        /// <summary>
        /// The view of one descriptor against another.
        /// </summary>
        Task<GfStateView> GetIntercorrelationView(IGapFillingStateList list, Tuple<string, IUnitInfo> x, Tuple<string, IUnitInfo> y, bool withPrediction);

        Task<CreateStateResult> ChangeGapFillingApproach(IGapFillingStateList list, ToolboxPredictionApproach approach);

        /// <summary>
        /// Uses the target's own data for the prediction, or stops using them.
        /// </summary>
        Task<CreateStateResult> ChangeUsageOfTargetData(IGapFillingStateList list);

        Task<CreateStateResult> ChangeConfidenceLevel(IGapFillingStateList list, double confidenceLevel);

        /// <summary>
        /// Calculates the cross-validated Q2 of the model; null when done, else why not.
        /// </summary>
        Task<string> CalculateQ2(IGapFillingStateList list);

        /// <summary>
        /// Puts the state's prediction into the target's data.
        /// </summary>
        Task<CreateStateResult> AcceptPrediction(IGapFillingStateList list);

        /// <summary>
        /// The endpoint row of the data matrix whose data the list predicts.
        /// </summary>
        IResultProducer EntryPertinenceRecord(IGapFillingStateList list);

        /// <summary>
        /// Gets a value indicating whether the session belongs to a list the session made itself (not one the user made).
        /// </summary>
        bool IsIntern { get; }

        /// <summary>
        /// The number of nearest analogues a read-across takes.
        /// </summary>
        Task<CreateStateResult> ChangeNumberOfAnalogues(IGapFillingStateList list, int neighbours);

        /// <summary>
        /// Predicts with the QSAR equation fitted again on the category (true) or with the original one.
        /// </summary>
        Task<CreateStateResult> ChangeQsarEquation(IGapFillingStateList list, bool useRecalcEquation);

        /// <summary>
        /// Aggregates several values of a chemical on the endpoint as given.
        /// </summary>
        Task<CreateStateResult> ChangeYDataUsage(IGapFillingStateList list, DataAggregationType aggregation);

        /// <summary>
        /// Puts the descriptor's (x) and the endpoint's (y) values into bins (null: that axis is not binned).
        /// </summary>
        Task<CreateStateResult> CreateBins(IGapFillingStateList list, GfBinnedDataSourceOptions xBins, GfBinnedDataOptions yBins);

        /// <summary>
        /// Makes the state anew from the list's entry options, with another approach when given.
        /// </summary>
        Task<CreateStateResult> CreateCopyFrom(IGapFillingStateList list, bool simulateNextSelectionStep = false, ToolboxPredictionApproach? resetApproach = null);

        /// <summary>
        /// Forgets the data removed from the states of the list.
        /// </summary>
        void EmptyStates(IGapFillingStateList list);

        /// <summary>
        /// The ids of the chemicals of the list whose value of the descriptor (name, unit, options) lies within the range.
        /// </summary>
        Task<IReadOnlyList<Guid>> GetPointsByDescriptorRange(IGapFillingStateList list, Tuple<string, IUnitInfo, string> descriptor, double minimum, double maximum);

        /// <summary>
        /// Makes the state anew with the data removed that are not marked any more.
        /// </summary>
        Task<CreateStateResult> ModifyPointSelection(IGapFillingStateList list);

        /// <summary>
        /// Saves the model of the state as a QSAR of the toolbox; true when saved.
        /// </summary>
        Task<bool> SaveToolboxQsar(IGapFillingStateList list, ToolboxQsarEditorLayout layout);

        /// <summary>
        /// Takes the data of an endpoint as the descriptor of the state.
        /// </summary>
        Task<CreateStateResult> SelectEndpointDescriptor(IGapFillingStateList list, object query, IReadOnlyList<string> endpointPath, DataFilterOptions options);

        /// <summary>
        /// Takes the data of an endpoint as the applicability domain of the state.
        /// </summary>
        Task<CreateStateResult> SetDomainEndpoint(IResultProducer endpoint, IGapFillingStateList list, bool rebuild);

        /// <summary>
        /// The titles of the state's figure with the prediction given in another unit, and that unit.
        /// </summary>
        Task<Tuple<IUnitInfo, List<string>>> SetUnitsInFigureTitle(IGapFillingStateList list, FromConvertTo conversion);

        /// <summary>
        /// Makes the views of the list's state anew (after the state was made anew, its views are null until then).
        /// </summary>
        Task<IReadOnlyList<GfStateView>> MakeViewsAsync(IGapFillingStateList list, GfViewsOptions options);

        /// <summary>
        /// Gets the subcategory the session works on.
        /// </summary>
        SubcategorizationOptionsItem ActiveSubCategoryItem { get; }

        void SwitchActiveSubCategoryItem(SubcategorizationOptionsItem item);
    }

    /// <summary>
    /// A gap filling state shown as an item (of the document tree).
    /// </summary>
    public interface IGapFillingState
    {
    }
}
