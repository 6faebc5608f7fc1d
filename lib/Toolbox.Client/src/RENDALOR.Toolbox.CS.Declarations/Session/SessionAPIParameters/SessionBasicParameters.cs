namespace RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters
{
    /// <summary>
    /// Base of the parameters of every session API call.
    /// </summary>
    public class SessionBasicParameters
    {
        /// <summary>
        /// The name of the session method the parameters are for: the parameters' type name without its "Parameters" ending.
        /// </summary>
        public string GetMethodName()
        {
            var name = GetType().Name;
            foreach (var ending in new[] { "APIParameters", "Parameters" })
            {
                if (name.EndsWith(ending))
                {
                    return name.Substring(0, name.Length - ending.Length);
                }
            }
            return name;
        }
    }
}
