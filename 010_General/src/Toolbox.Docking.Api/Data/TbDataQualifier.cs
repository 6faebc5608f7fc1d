namespace Toolbox.Docking.Api.Data
{
    /// <summary>
    /// Qualifier of a value passed through the docking API (same numbers as Toolbox.General.Data.DataQualifier).
    /// </summary>
    public enum TbDataQualifier
    {
        None = 0,
        Equal = 1,
        LessOrEqual = 3,
        Lower = 4,
        Greater = 5,
        GreaterOrEqual = 6,
        NotEqual = 7,
        Circa = 8,
        ClosedRange = 10
    }
}
