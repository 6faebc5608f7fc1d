/*
 * Holds the document's edit flags; it is enabled only while no task runs on it.
 */
namespace Toolbox.Client.Declarations.DataStructures
{
    public partial class Document
    {
        public DocumentAppliedActions AppliedActions { get; internal set; }

        public bool IsReadOnly { get; internal set; }

        public bool IsEnabled => !IsTaskRunning;

        public bool ListSelectionEnabled { get; set; } = true;
    }
}
