using System;
using RENDALOR.Toolbox.CS.Declarations.Substance;
using RENDALOR.Toolbox.CS.Declarations.Target;

namespace Toolbox.Client.Declarations.DataStructures
{
    /// <summary>
    /// A chemical as shown in a list of a document
    /// </summary>
    public class ListChemical : IChemical, IListId, IChemicalId
    {
        public ListChemical(IChemicalList list, ChemicalRef chemical)
        {
            List = list;
            Chemical = chemical;
        }

        public ChemicalRef Chemical { get; }

        public Guid Id => Chemical.Id;

        public IChemicalList List { get; }

        public IDocument Document => List.Document;

        int IListId.DocumentId => Document.Id;

        int IListId.ListId => List.Id;

        Guid IChemicalId.ChemId => Id;
    }
}
