using System.Runtime.Serialization;
using Toolbox.Docking.Api.Units;

namespace Toolbox.Docking.Api.Data
{
    /// <summary>
    /// A value which may also be a range (minimum and maximum with their qualifiers), as passed through the docking API.
    /// </summary>
    [DataContract(Name = "TbData", Namespace = "")]
    public class TbData : TbScalarData
    {
        public TbData(TbUnit unit, double? value, TbDataQualifier qualifier,
            double? minValue, TbDataQualifier minQualifier, double? maxValue, TbDataQualifier maxQualifier)
            : base(unit, value, qualifier)
        {
            MinValue = minValue;
            MinQualifier = minQualifier;
            MaxValue = maxValue;
            MaxQualifier = maxQualifier;
        }

        [DataMember(Name = "MinValue")]
        public double? MinValue { get; private set; }

        [DataMember(Name = "MinQualifier")]
        public TbDataQualifier MinQualifier { get; private set; }

        [DataMember(Name = "MaxValue")]
        public double? MaxValue { get; private set; }

        [DataMember(Name = "MaxQualifier")]
        public TbDataQualifier MaxQualifier { get; private set; }
    }
}
