using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace RENDALOR.UoM.Interfaces.SmoothConvert
{
    /// <summary>
    /// The preferred destination of the values of one family: a unit, or a qualitative family.
    /// Written as JSON by names; read back with the <see cref="IFamilyGroup"/> as the serializer's context.
    /// </summary>
    public class ConvertTo
    {
        [JsonProperty] private string _fromFamily;
        [JsonProperty] private string _toFamily;
        [JsonProperty] private string _toUnit;

        [JsonConstructor]
        private ConvertTo()
        {
        }

        public ConvertTo(IUnitFamily fromFamily, IUnitInfo toUnit)
        {
            _fromFamily = fromFamily.Name;
            _toFamily = toUnit.FamilyName;
            _toUnit = toUnit.Unit;
            ToUnit = toUnit;
        }

        public ConvertTo(IUnitFamily fromFamily, IQualitativeFamily toFamily)
        {
            _fromFamily = fromFamily.Name;
            _toFamily = toFamily.Name;
            QualitativeFamily = toFamily;
        }

        /// <summary>Gets the name of the family whose values go to this destination.</summary>
        [JsonIgnore]
        public string FromFamily => _fromFamily;

        [JsonIgnore]
        public bool DestinationIsUnit => _toUnit != null;

        [JsonIgnore]
        public IUnitInfo ToUnit { get; private set; }

        [JsonIgnore]
        public IQualitativeFamily QualitativeFamily { get; private set; }

        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            if (context.Context is not IFamilyGroup group)
            {
                return;
            }
            if (_toUnit != null)
            {
                ToUnit = group.Unit(_toFamily, _toUnit);
            }
            else
            {
                QualitativeFamily = group.FamilyByName(_toFamily) as IQualitativeFamily;
            }
        }
    }
}
