using System;
using System.Runtime.Serialization;

namespace Toolbox.Docking.Api.Objects
{
    /// <summary>
    /// Identifies a Toolbox object (e.g. a QSAR or a domain) by its guid, as passed through the docking API.
    /// </summary>
    [Serializable]
    [DataContract(Name = "TbObjectId", Namespace = "")]
    public class TbObjectId
    {
        public TbObjectId(Guid guid)
        {
            Guid = guid;
        }

        [DataMember(Name = "Guid")]
        public Guid Guid { get; private set; }
    }
}
