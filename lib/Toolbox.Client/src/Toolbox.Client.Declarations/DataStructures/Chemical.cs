/*
 * Ties a chemical reference to the list it came from and looks up its identity only when it is
 * read. Each read of Cas or Names calls the owner client's GetIdentity again, and each read of
 * RSmiles asks the list. The list and its document supply the ids behind IListId. Equality and
 * hashing use only the chemical's Guid, so the same chemical taken from two lists compares equal.
 */
using System;
using System.Collections.Generic;
using RENDALOR.Toolbox.CS.Declarations.Substance;
using RENDALOR.Toolbox.CS.Declarations.Target;
using RENDALOR.Tools.IDNumbers;
using Toolbox.General.Substance;

namespace Toolbox.Client.Declarations.DataStructures
{
    /// <summary>
    /// A chemical of a list: its identity (CAS number, names, SMILES) is asked of the session when read.
    /// </summary>
    public class Chemical : IChemical, IListId, IChemicalId
    {
        public Chemical(IChemicalList list, ChemicalRef chemRef)
        {
            List = list;
            ChemRef = chemRef;
        }

        public ChemicalRef ChemRef { get; }

        public Guid Id => ChemRef.Id;

        public IChemicalList List { get; }

        public IDocument Document => List.Document;

        int IListId.DocumentId => Document.Id;

        int IListId.ListId => List.Id;

        Guid IChemicalId.ChemId => Id;

        /// <summary>
        /// The identity's Cas value is cast to CasNumber, and Names repeats the same lookup rather
        /// than sharing it.
        /// </summary>
        public CasNumber Cas => (CasNumber)Document.OwnerClient.GetIdentity(ChemRef).Cas;

        public IReadOnlyList<string> Names => Document.OwnerClient.GetIdentity(ChemRef).Names;

        public string RSmiles => List.Smiles(ChemRef);

        /// <summary>
        /// Every chemical made here reports mono-constituent, whatever its reference.
        /// </summary>
        public Toolbox.General.Chemical.SubstanceType SubstanceType => Toolbox.General.Chemical.SubstanceType.MonoConstituent;

        /// <summary>
        /// Any IChemical with the same Id is equal, whatever its list or concrete type.
        /// </summary>
        public override bool Equals(object obj) => obj is IChemical other && other.Id == Id;

        public override int GetHashCode() => Id.GetHashCode();

        public override string ToString() => Id.ToString();
    }
}
