using System;
using System.Collections.Generic;
using System.ComponentModel;
using RENDALOR.Toolbox.CS.Declarations.GapFilling;
using RENDALOR.Toolbox.CS.Declarations.GapFilling.EntryOptions;
using RENDALOR.Toolbox.CS.Declarations.GapFilling.Views;
using System.Threading.Tasks;
using RENDALOR.Toolbox.CS.Declarations.GapFilling.Options;
using RENDALOR.Toolbox.CS.Declarations.ListCreateOptions;
using RENDALOR.Toolbox.CS.Declarations.Substance;
using Toolbox.General.Data;
using Toolbox.Client.Declarations.GapFilling;

namespace Toolbox.Client.Declarations
{
    /// <summary>
    /// A chemical list holding a gap filling state.
    /// </summary>
    public interface IGapFillingStateList : IChemicalList, INotifyPropertyChanged
    {
        /// <summary>
        /// Gets the session that makes the list's state.
        /// </summary>
        IGapFillingSession ActiveGapFillingSession { get; }

        /// <summary>
        /// Gets the chemical whose data gap is filled.
        /// </summary>
        GfTargetChemical TargetChemical { get; }

        /// <summary>
        /// Gets what the state is made from.
        /// </summary>
        GFStateEntryOptions StateEntryOption { get; }

        /// <summary>
        /// Gets the state: prediction, statistics, data left.
        /// </summary>
        GapFillingStateInformation StateInformation { get; }

        /// <summary>
        /// Gets or sets the views of the state (null once the state was made anew, until the views are made).
        /// </summary>
        IReadOnlyList<GfStateView> GfView { get; set; }

        /// <summary>
        /// Gets the name of the session task running on the list, or null.
        /// </summary>
        string RunningTaskName { get; }

        ChemicalRef GetChemicalById(Guid id);

        /// <summary>
        /// Gets the caption of the list with its gap filling state.
        /// </summary>
        string GapStateCaption { get; }
        /// The index in the list of the chemical with the id, or -1
        /// </summary>
        int IndexOfChemId(Guid id);

        /// <summary>
        /// Gets or sets the name the list is known by in the session (null: none).
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// Gets or sets how several values of a chemical are aggregated in the list's state.
        /// </summary>
        DataAggregationType DataAggregationType { get; set; }

        /// <summary>
        /// Gets how the endpoint data are summarised.
        /// </summary>
        EndpointSummaryOptions EndpointSummaryOptions { get; }

        /// <summary>
        /// Gets the parameter lists the descriptors can be taken from.
        /// </summary>
        IReadOnlyCollection<AvailableParameterList> AvailableParameterLists { get; }

        /// <summary>
        /// Gets the states the session made for the list, the current one first.
        /// </summary>
        IReadOnlyList<GfStateData> AllStates { get; }

        /// <summary>
        /// Gets the values of the descriptors of the list's state.
        /// </summary>
        GfUserStatistics UserStatistics { get; }

        /// <summary>
        /// The unit of the descriptor at <paramref name="descriptorIndex"/> changed to the unit at <paramref name="unitIndex"/>.
        /// </summary>
        void UnitSelectionChanged(int descriptorIndex, int unitIndex);

        /// <summary>
        /// The subcategorizations of the list and the one chosen (null when none).
        /// </summary>
        Task<Tuple<IReadOnlyList<SubcategorizationOptionsItem>, SubcategorizationOptionsItem>> GFPGetSubCategorisationsAsync();

        /// <summary>
        /// The state of the user interface on the list (its document and target).
        /// </summary>
        ToolboxUiState ToUiState();

        /// <summary>
        /// A list of the same chemicals and session with a copy of the entry options.
        /// </summary>
        IGapFillingStateList Clone();
    }
}
