namespace RENDALOR.Toolbox.CS.Declarations
{
    /// <summary>
    /// The outcome of an operation: whether it succeeded, and why not.
    /// </summary>
    public class SimpleResult
    {
        public bool Success { get; set; } = true;

        public string ErrorMessage { get; set; }
    }
}
