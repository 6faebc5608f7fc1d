using System;
using System.Collections.Generic;
using RENDALOR.Toolbox.CS.Declarations.Results;
using RENDALOR.Toolbox.CS.Declarations.Substance;
using Toolbox.Client.Declarations.Events;
using Toolbox.General.ChemicalList;

namespace Toolbox.Client.Declarations
{
    /// <summary>
    /// A list of chemicals of a document
    /// </summary>
    public partial interface IChemicalList : IReadOnlyCollection<ChemicalRef>
    {
        int Id { get; }

        string Caption { get; }

        ChemListType ListType { get; }

        /// <summary>
        /// The list this one is under: the document for a top list, null for a document or a list outside the document
        /// </summary>
        IChemicalList Parent { get; }

        IDocument Document { get; }

        IEnumerable<IChemicalList> ChildLists { get; }

        bool IsTaskRunning { get; }

        ITargetEndpoint TargetEndpoint { get; }

        event EventHandler<ListStateChangedEventArgs> StateChanged;

        string Smiles(ChemicalRef chemical);

        /// <summary>
        /// The text of the results of <paramref name="producer"/> for <paramref name="chemical"/>
        /// </summary>
        string GetTextResult(IResultProducer producer, IChemical chemical, bool aggregatedData, IResultFormatter formatter);

        /// <summary>
        /// The result producer (data matrix row) found at the given path, or null
        /// </summary>
        IResultProducer FindResultProducer(IEnumerable<string> path);
    }
}
