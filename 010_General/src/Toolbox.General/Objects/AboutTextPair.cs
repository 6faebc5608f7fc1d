/*
 * Holds an immutable label and value pair that DataContractSerializer writes under a fixed
 * contract name and namespace. On read, the serializer sets the private readonly fields directly.
 */
using System;
using System.Runtime.Serialization;

namespace Toolbox.General.Objects
{
    [Serializable]
    [DataContract(Name = "AboutTextPair", Namespace = "http://schemas.datacontract.org/2004/07/Toolbox.Declarations.Objects")]
    public sealed class AboutTextPair
    {
        /// <summary>
        /// Order puts the label before the value in the serialized element sequence.
        /// </summary>
        [DataMember(Name = "_label", Order = 0)]
        private readonly string _label;

        [DataMember(Name = "_value", Order = 1)]
        private readonly string _value;

        public AboutTextPair(string label, string value)
        {
            _label = label;
            _value = value;
        }

        public string Label => _label;

        public string Value => _value;
    }
}
