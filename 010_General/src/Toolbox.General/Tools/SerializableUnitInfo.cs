using System;
using Newtonsoft.Json;
using RENDALOR.UoM.Interfaces;
using Toolbox.General.Helper;

namespace Toolbox.General.Tools
{
    /// <summary>
    /// A unit kept by its family name and unit text, so that it can be serialized;
    /// read back through the program's family group.
    /// </summary>
    [Serializable]
    public class SerializableUnitInfo
    {
        [JsonProperty] private string _familyName;
        [JsonProperty] private string _unit;
        /// <summary>
        /// Not serialized. Only the family name and the unit text are stored.
        /// </summary>
        [NonSerialized] private IUnitInfo _unitInfo;

        public SerializableUnitInfo()
        {
        }

        public SerializableUnitInfo(IUnitInfo unit)
        {
            _unitInfo = unit;
            // A null unit leaves both strings null, and Unit then returns null.
            _familyName = unit?.FamilyName;
            _unit = unit?.Unit;
        }

        [JsonIgnore]
        public IUnitInfo Unit
        {
            get
            {
                // Resolved on first read after deserialization through the family group, then
                // cached.
                if (_unitInfo == null && _familyName != null)
                {
                    _unitInfo = UnitOperations.FamilyGroup.Unit(_familyName, _unit);
                }
                return _unitInfo;
            }
        }
    }
}
