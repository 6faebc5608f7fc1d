namespace Toolbox.Client.Declarations
{
    /// <summary>
    /// The names of the values of a saved user interface state, format version 1.
    /// </summary>
    public static class SerializedToolboxUIStateV1
    {
        /// <summary>The index of the active document.</summary>
        public const string PropName_ActiveDocIndex = "ActiveDocIndex";

        /// <summary>The workflow mode of the user interface.</summary>
        public const string PropName_UIWorkflowMode = "UIWorkflowMode";
    }
}
