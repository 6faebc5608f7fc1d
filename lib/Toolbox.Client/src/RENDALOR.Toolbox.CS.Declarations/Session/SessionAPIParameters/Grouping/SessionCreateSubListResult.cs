namespace RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.Grouping
{
    /// <summary>
    /// Answer to <see cref="SessionCreateSubListParameters"/>.
    /// </summary>
    public class SessionCreateSubListResult : SessionBasicResult
    {
    }
}
