using Toolbox.Client.Declarations.DataStructures;

namespace Toolbox.Client.Declarations
{
    public partial interface IDocument
    {
        /// <summary>Whether the document was changed since it was opened or saved</summary>
        DocumentAppliedActions AppliedActions { get; }

        /// <summary>A document that may not be saved</summary>
        bool IsReadOnly { get; }

        /// <summary>False while a task runs on the document</summary>
        bool IsEnabled { get; }

        /// <summary>Whether the lists of the document may be selected in the document tree</summary>
        bool ListSelectionEnabled { get; set; }
    }
}
