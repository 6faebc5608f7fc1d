namespace Toolbox.Client.Declarations.DataStructures
{
    /// <summary>
    /// What the definition of a substance (composition) is for.
    /// </summary>
    public enum DefineSubstanceMode
    {
        /// <summary>Search the substance and put it into a new list of the document.</summary>
        Default,

        /// <summary>Put the substance into a new list.</summary>
        NewList,

        /// <summary>Edit the selected substance into a new one.</summary>
        Edit,

        /// <summary>Edit the selected substance in place.</summary>
        Edit_In_Place,

        /// <summary>Add the substance to the selected list.</summary>
        Extend,

        /// <summary>Use the substance as a filter of the selected list (keep the others).</summary>
        FILTER_INVERTED
    }

    /// <summary>
    /// Whether a document was changed since it was opened or saved.
    /// </summary>
    public enum DocumentAppliedActions
    {
        None,
        Modified
    }
}
