namespace RENDALOR.Toolbox.CS.Declarations.ListCreateOptions
{
    /// <summary>
    /// The set operation by which chemical lists are combined.
    /// </summary>
    public enum LogicalOperation
    {
    }
}
