namespace Toolbox.General.Charts
{
    /// <summary>
    /// Each row of table with source data
    /// </summary>
    public interface IChartContextObject
    {
        /// <summary>
        /// Settable, and it is the same kind of id carried by chart columns and selection events.
        /// </summary>
        int ContextId { get; set; }
    }
}
