/*
 * Adds to ChemicalList the state a tree view binds to: selection, and expansion with a change
 * notice. It also adds ancestry checks, copying, interactive picking of chemicals and counting of
 * chemicals without a structure. Identity row producers exist only when the document's owner
 * client is an IChemicalIdentitySource; otherwise they are null.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using RENDALOR.Toolbox.CS.Declarations.Session;
using RENDALOR.Toolbox.CS.Declarations.Substance;
using Toolbox.Client.Declarations.DataStructures.ResultProducers;

namespace Toolbox.Client.Declarations.DataStructures
{
    public partial class ChemicalList
    {
        private bool _isExpanded;

        public event PropertyChangedEventHandler PropertyChanged;

        public bool IsSelected { get; set; }

        public bool IsExpanded
        {
            get => _isExpanded;
            set
            {
                _isExpanded = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// A list without a parent is an orphan unless it is itself the document, which is the root
        /// and so has no parent.
        /// </summary>
        public bool IsOrphan => Parent == null && !(this is IDocument);

        public IResultProducer ChemicalNameProducer => IdentityProducer(ChemicalIdentityKind.Name);

        public IResultProducer SmilesProducer => IdentityProducer(ChemicalIdentityKind.Smiles);

        public IResultProducer QaCasSmilesRelationProducer => IdentityProducer(ChemicalIdentityKind.CasSmilesRelation);

        public bool IsChildOf(IChemicalList list)
        {
            // Starts at the parent, so a list is never its own child; the lists are compared by
            // reference, not by id.
            for (var parent = Parent; parent != null; parent = parent.Parent)
            {
                if (parent == list)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Counts only this list's own chemicals; child lists are not added in.
        /// </summary>
        public int GetLeafChemicalsCount() => Count;

        /// <summary>
        /// The copy keeps the document and chemicals but has no parent, and the false flag gives it
        /// id -1, so it stays outside the document's tree.
        /// </summary>
        public IChemicalList Copy() => new ChemicalList(Document, null, false, this) { Caption = Caption };

        public bool UISelectChemicals(out IReadOnlyList<ChemicalRef> chemicals)
        {
            chemicals = null;
            var select = Document?.OwnerClient.UISelectChemicals;
            // Blocks the calling thread until the client's asynchronous picker finishes; with no
            // document or no picker the result is null.
            var result = select?.Invoke(Caption, Document, this, null, false).GetAwaiter().GetResult();
            // The user's cancel, a failed pick or a missing list all return false, and chemicals
            // stays null.
            if (result == null || !result.Success || result.ChemList == null)
            {
                return false;
            }

            chemicals = result.SelectedChemicals;
            return true;
        }

        /// <summary>
        /// Each chemical costs one SMILES lookup through the owner client; null or empty SMILES
        /// count as missing.
        /// </summary>
        public uint GetMissingStructureCount() => (uint)_chemicals.Count(c => string.IsNullOrEmpty(Smiles(c)));

        private IResultProducer IdentityProducer(ChemicalIdentityKind kind) =>
            Document?.OwnerClient is IChemicalIdentitySource source ? source.IdentityProducer(kind) : null;

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null) =>
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
