namespace RENDALOR.Toolbox.CS.Declarations.Declarations
{
    /// <summary>
    /// Which of the values of a data matrix cell a row shows.
    /// </summary>
    public enum ResultFilterType
    {
        Off,
        Average,
        Min,
        Max
    }
}
