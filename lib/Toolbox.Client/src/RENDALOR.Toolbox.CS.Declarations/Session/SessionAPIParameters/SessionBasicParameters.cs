namespace RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters
{
    /// <summary>
    /// Base of the parameters of every session API call.
    /// </summary>
    public class SessionBasicParameters
    {
    }
}
