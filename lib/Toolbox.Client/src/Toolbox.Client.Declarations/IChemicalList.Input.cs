using System.Collections.Generic;
using System.ComponentModel;
using RENDALOR.Toolbox.CS.Declarations.Session;
using RENDALOR.Toolbox.CS.Declarations.Substance;
using Toolbox.Client.Declarations.DataStructures;

namespace Toolbox.Client.Declarations
{
    /// <summary>
    /// A list as the document tree and the input dialogs show it: its view state, the producers of the chemicals'
    /// identity, its statistics and help bits. <see cref="INotifyPropertyChanged.PropertyChanged"/> tells a new caption.
    /// </summary>
    public partial interface IChemicalList : INotifyPropertyChanged
    {
        /// <summary>Gets or sets a value indicating whether the list is shown as selected in the document tree.</summary>
        bool IsSelected { get; set; }

        /// <summary>Gets or sets a value indicating whether the list is shown expanded in the document tree.</summary>
        bool IsExpanded { get; set; }

        /// <summary>Gets a value indicating whether the list is outside any document (a search result to choose from).</summary>
        bool IsOrphan { get; }

        /// <summary>Gets the row giving the chemicals' names.</summary>
        IResultProducer ChemicalNameProducer { get; }

        /// <summary>Gets the row giving the chemicals' SMILES.</summary>
        IResultProducer SmilesProducer { get; }

        /// <summary>Gets the row telling how well the CAS number and the SMILES of a chemical agree.</summary>
        IResultProducer QaCasSmilesRelationProducer { get; }

        /// <summary>True when the list is below <paramref name="list"/>.</summary>
        bool IsChildOf(IChemicalList list);

        /// <summary>The number of chemicals of the list.</summary>
        int GetLeafChemicalsCount();

        /// <summary>A list outside the document with the same chemicals.</summary>
        IChemicalList Copy();

        /// <summary>
        /// Lets the user choose chemicals of the list (the client's <c>UISelectChemicals</c>); false when cancelled.
        /// </summary>
        bool UISelectChemicals(out IReadOnlyList<ChemicalRef> chemicals);

        /// <summary>
        /// The number of chemicals of the list without a structure.
        /// </summary>
        uint GetMissingStructureCount();
    }
}
