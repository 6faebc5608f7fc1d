namespace RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters
{
    /// <summary>
    /// Gives the session the client's options (such as which caches the server uses).
    /// </summary>
    public class SessionSetOptionsParameters : SessionBasicParameters
    {
        public SessionSetOptionsParameters(ClientOptions options)
        {
            Options = options;
        }

        public ClientOptions Options { get; }
    }

    /// <summary>
    /// Answer to <see cref="SessionSetOptionsParameters"/>.
    /// </summary>
    public class SessionSetOptionsResult : SessionBasicResult
    {
    }
}
