using System;

namespace RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.GetInfo
{
    /// <summary>
    /// Asks for the hash code of a toolbox object, which changes when the object changes.
    /// </summary>
    public class GetObjectHashParameters : SessionBasicParameters
    {
        public GetObjectHashParameters(Guid objectGuid)
        {
            ObjectGuid = objectGuid;
        }

        public Guid ObjectGuid { get; }
    }

    /// <summary>
    /// Answer to <see cref="GetObjectHashParameters"/>.
    /// </summary>
    public class GetObjectHashResult : SessionBasicResult
    {
        public int? ObjectHash { get; set; }
    }
}
