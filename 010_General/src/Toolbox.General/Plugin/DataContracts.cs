/*
 * Declares a serializable header that carries a module's name and GUID under a fixed data-contract
 * namespace, not the CLR one.
 */
using System;
using System.Runtime.Serialization;

namespace Toolbox.General.Plugin
{

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/RENDALOR.Toolbox.General.Metadata")]
    public class PluginConfigHeader
    {
        [DataMember()]
        public string ModuleName { set; get; }

        [DataMember()]
        public Guid ModuleGuid { set; get; }
    }


}
