using Toolbox.Client.Declarations.DataStructures;

namespace Toolbox.Client.Declarations
{
    public partial interface IDocument
    {
        /// <summary>Gets a value indicating whether the document was changed since it was opened or saved.</summary>
        DocumentAppliedActions AppliedActions { get; }

        /// <summary>Gets a value indicating whether the document may not be saved.</summary>
        bool IsReadOnly { get; }

        /// <summary>Gets a value that is false while a task runs on the document.</summary>
        bool IsEnabled { get; }

        /// <summary>Gets or sets a value indicating whether the lists of the document may be selected in the document tree.</summary>
        bool ListSelectionEnabled { get; set; }
    }
}
