namespace RENDALOR.Toolbox.CS.Declarations.Session
{
    /// <summary>
    /// Options of the profiling and of the metabolism of the session.
    /// </summary>
    public class ProfilingOptions
    {
        /// <summary>
        /// Gets or sets a value indicating whether the server keeps the categories it found and gives them again.
        /// </summary>
        public bool UseProfilingCache { get; set; } = true;

        /// <summary>
        /// Gets or sets a value indicating whether the server keeps the categories of external profilers and gives them again.
        /// </summary>
        public bool UseProfilingExternalCache { get; set; } = true;

        /// <summary>
        /// Gets or sets a value indicating whether the server keeps the metabolites it simulated and gives them again.
        /// </summary>
        public bool UseMetabolismCache { get; set; } = true;
    }
}
