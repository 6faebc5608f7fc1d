namespace RENDALOR.Toolbox.CS.Declarations.Declarations
{
    /// <summary>
    /// Order in which a list is sorted by the values of a row.
    /// </summary>
    public enum SortType
    {
        Ascending,
        Descending
    }
}
