using System;
using System.Collections.Generic;
using RENDALOR.Toolbox.CS.Declarations.Results;
using RENDALOR.Toolbox.CS.Declarations.Substance;
using Toolbox.Client.Declarations.DataStructures;
using Toolbox.Client.Declarations.Events;
using Toolbox.General.ChemicalList;

namespace Toolbox.Client.Declarations
{
    /// <summary>
    /// A list of chemicals of a document.
    /// </summary>
    public partial interface IChemicalList : IReadOnlyCollection<ChemicalRef>
    {
        int Id { get; }

        string Caption { get; }

        ChemListType ListType { get; }

        /// <summary>
        /// Gets the list this one is under: the document for a top list, null for a document or a list outside the document.
        /// </summary>
        IChemicalList Parent { get; }

        IDocument Document { get; }

        IReadOnlyList<IChemicalList> ChildLists { get; }

        bool IsTaskRunning { get; }

        ITargetEndpoint TargetEndpoint { get; }

        event EventHandler<ListStateChangedEventArgs> StateChanged;

        string Smiles(ChemicalRef chemical);

        /// <summary>
        /// The text of the results of <paramref name="producer"/> for <paramref name="chemical"/>; the client's formatter when <paramref name="formatter"/> is null.
        /// </summary>
        string GetTextResult(IResultProducer producer, IChemical chemical, bool aggregatedData = false, IResultFormatter formatter = null);

        /// <summary>
        /// The result producer (data matrix row) found at the given path, or null.
        /// </summary>
        IResultProducer FindResultProducer(IEnumerable<string> path);

        /// <summary>
        /// The chemical at <paramref name="index"/>.
        /// </summary>
        ChemicalRef this[int index] { get; }

        /// <summary>
        /// The chemical at <paramref name="index"/> with its identity.
        /// </summary>
        IChemical Chemical(int index);

        /// <summary>
        /// The index of <paramref name="chemical"/> in the list, -1 when it is not there.
        /// </summary>
        int IndexOfChem(ChemicalRef chemical);

        /// <summary>
        /// Gets the chemical the list was made for (its target), or null.
        /// </summary>
        IChemical TargetChemical { get; }

        /// <summary>
        /// Gets a value indicating whether a task runs on the list or on a list below it.
        /// </summary>
        bool IsBusy { get; }

        /// <summary>
        /// Gets the top rows of the data matrix of the list.
        /// </summary>
        IReadOnlyList<IResultProducer> RootProducers { get; }

        /// <summary>
        /// Gets the rows that the data matrix hides for this list.
        /// </summary>
        ISet<IResultProducer> HiddenNodes { get; }

        /// <summary>
        /// Gets the producer of the CAS numbers of the list's chemicals..
        /// </summary>
        ICasProducer CasProducer { get; }

        /// <summary>
        /// Gets the counts of chemicals and data of the list.
        /// </summary>
        ListStatistics Statistics { get; }

        /// <summary>
        /// Gets the hints the list shows to the user.
        /// </summary>
        IReadOnlyCollection<ClientHelpBit> HelpBits { get; }
    }
}
