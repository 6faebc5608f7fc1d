namespace Toolbox.Client.Declarations
{
    /// <summary>
    /// What the query tool is used for.
    /// </summary>
    public enum QueryToolMode
    {
        /// <summary>Search chemicals.</summary>
        SEARCH,

        /// <summary>Gather the data of the chemicals found.</summary>
        GATHER_DATA,

        /// <summary>Search chemicals by the value of a property (an identifier).</summary>
        PropertyValue
    }
}
