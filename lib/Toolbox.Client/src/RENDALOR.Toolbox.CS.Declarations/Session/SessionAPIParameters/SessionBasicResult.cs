namespace RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters
{
    /// <summary>
    /// Base of the result of every session API call.
    /// </summary>
    public class SessionBasicResult
    {
    }
}
