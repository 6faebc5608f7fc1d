using System;
using System.Collections.Generic;
using System.ComponentModel;
using RENDALOR.Toolbox.CS.Declarations.GapFilling;
using RENDALOR.Toolbox.CS.Declarations.GapFilling.EntryOptions;
using RENDALOR.Toolbox.CS.Declarations.GapFilling.Views;
using RENDALOR.Toolbox.CS.Declarations.Substance;
using Toolbox.Client.Declarations.GapFilling;

namespace Toolbox.Client.Declarations
{
    /// <summary>
    /// A chemical list holding a gap filling state
    /// </summary>
    public interface IGapFillingStateList : IChemicalList, INotifyPropertyChanged
    {
        /// <summary>
        /// The session that makes the list's state
        /// </summary>
        IGapFillingSession ActiveGapFillingSession { get; }

        /// <summary>
        /// The chemical whose data gap is filled
        /// </summary>
        GfTargetChemical TargetChemical { get; }

        /// <summary>
        /// What the state is made from
        /// </summary>
        GFStateEntryOptions StateEntryOption { get; }

        /// <summary>
        /// The state: prediction, statistics, data left
        /// </summary>
        GapFillingStateInformation StateInformation { get; }

        /// <summary>
        /// The views of the state (null once the state was made anew, until the views are made)
        /// </summary>
        IReadOnlyList<GfStateView> GfView { get; set; }

        /// <summary>
        /// The name of the session task running on the list, or null
        /// </summary>
        string RunningTaskName { get; }

        ChemicalRef GetChemicalById(Guid id);

        /// <summary>
        /// The caption of the list with its gap filling state
        /// </summary>
        string GapStateCaption { get; }
    }
}
