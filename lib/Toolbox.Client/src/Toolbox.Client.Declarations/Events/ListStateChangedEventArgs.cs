using System;

namespace Toolbox.Client.Declarations.Events
{
    /// <summary>
    /// What changed in a chemical list
    /// </summary>
    public enum ListOperation
    {
        TargetEndpointChanged
    }

    public class ListStateChangedEventArgs : EventArgs
    {
        public ListStateChangedEventArgs(ListOperation operation)
        {
            Operation = operation;
        }

        public ListOperation Operation { get; }
    }
}
