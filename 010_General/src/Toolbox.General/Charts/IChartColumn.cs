namespace Toolbox.General.Charts
{
    public interface IChartColumn
    {
        /// <summary>
        /// index to categories
        /// </summary>
        int CategoryId { get; }    // index to categories

        /// <summary>
        /// Connection to some ContextObjects - data geneterad by IChartBuilder
        /// </summary>
        int ContextId { get; set; }  // to any data

        /// <summary>
        /// Despite the Get prefix, this is a read-only property and not a method.
        /// </summary>
        int GetCount { get; }
    }
}
