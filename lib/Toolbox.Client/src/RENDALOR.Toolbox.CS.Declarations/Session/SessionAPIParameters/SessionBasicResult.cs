namespace RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters
{
    /// <summary>
    /// Base of the result of every session API call.
    /// </summary>
    public class SessionBasicResult
    {
        /// <summary>
        /// Gets or sets a value that is false when the server could not do the call; <see cref="ErrorMessage"/> says why.
        /// </summary>
        public bool Success { get; set; } = true;

        public string ErrorMessage { get; set; }
    }
}
