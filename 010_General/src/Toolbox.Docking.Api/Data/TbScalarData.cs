/*
 * Holds one value with its qualifier and unit. The setters are private, so after construction
 * these change only through deserialization. TbData is listed as a known type so that a range can
 * travel where a scalar is declared.
 */
using System.Runtime.Serialization;
using Toolbox.Docking.Api.Units;

namespace Toolbox.Docking.Api.Data
{
    /// <summary>
    /// A single value with its qualifier and unit, as passed through the docking API.
    /// </summary>
    [DataContract(Name = "TbScalarData", Namespace = "")]
    [KnownType(typeof(TbData))]
    public class TbScalarData
    {
        public TbScalarData(TbUnit unit, double? value, TbDataQualifier qualifier)
        {
            Unit = unit;
            Value = value;
            Qualifier = qualifier;
        }

        /// <summary>
        /// The unit reference is shared rather than copied, and a TbData passed in loses its
        /// minimum and maximum.
        /// </summary>
        public TbScalarData(TbScalarData other)
            : this(other.Unit, other.Value, other.Qualifier)
        {
        }

        [DataMember(Name = "Unit")]
        public TbUnit Unit { get; private set; }

        [DataMember(Name = "Value")]
        public double? Value { get; private set; }

        [DataMember(Name = "Qualifier")]
        public TbDataQualifier Qualifier { get; private set; }
    }
}
