/*
 * Event data naming the kind of change to a chemical list and, when given, the list. The
 * one-argument constructor leaves ChemicalList null.
 */
using System;

namespace Toolbox.Client.Declarations.Events
{
    /// <summary>
    /// What changed in a chemical list.
    /// </summary>
    public enum ListOperation
    {
        Add,
        Remove,
        Modified,
        Update,
        TargetEndpointChanged
    }

    public class ListStateChangedEventArgs : EventArgs
    {
        public ListStateChangedEventArgs(ListOperation operation)
        {
            Operation = operation;
        }

        /// <summary>
        /// Chains to the other constructor so Operation is set in one place.
        /// </summary>
        public ListStateChangedEventArgs(IChemicalList chemicalList, ListOperation operation)
            : this(operation)
        {
            ChemicalList = chemicalList;
        }

        public ListOperation Operation { get; }

        /// <summary>
        /// Gets the list that changed.
        /// </summary>
        public IChemicalList ChemicalList { get; }
    }
}
