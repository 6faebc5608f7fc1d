using System;
using System.Runtime.Serialization;

namespace Toolbox.Docking.Api.ExtraActions
{
    /// <summary>
    /// An extra action which a Toolbox object offers to the client.
    /// </summary>
    [DataContract(Name = "TbExtraActionDefinition", Namespace = "")]
    public class TbExtraActionDefinition
    {
        public TbExtraActionDefinition(string caption, Guid guid, TbExtraActionTarget target, string clientModule)
        {
            Caption = caption;
            Guid = guid;
            Target = target;
            ClientModule = clientModule;
        }

        [DataMember(Name = "Caption")]
        public string Caption { get; private set; }

        [DataMember(Name = "Guid")]
        public Guid Guid { get; private set; }

        [DataMember(Name = "Target")]
        public TbExtraActionTarget Target { get; private set; }

        /// <summary>
        /// Gets the client module which handles the action's result.
        /// </summary>
        [DataMember(Name = "ClientModule")]
        public string ClientModule { get; private set; }
    }
}
