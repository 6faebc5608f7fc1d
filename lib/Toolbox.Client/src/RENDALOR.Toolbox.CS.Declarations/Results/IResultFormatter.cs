namespace RENDALOR.Toolbox.CS.Declarations.Results
{
    /// <summary>
    /// Formats the results of the data matrix as text.
    /// </summary>
    public interface IResultFormatter
    {
    }
}
