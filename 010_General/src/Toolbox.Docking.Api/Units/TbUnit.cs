using System.Runtime.Serialization;

namespace Toolbox.Docking.Api.Units
{
    /// <summary>
    /// A unit named by its family and its unit string, as passed through the docking API.
    /// </summary>
    [DataContract(Name = "TbUnit", Namespace = "")]
    public class TbUnit
    {
        public TbUnit(string familyName, string unit)
        {
            FamilyName = familyName;
            Unit = unit;
        }

        /// <summary>
        /// The unit of a family which has no unit strings (a qualitative scale).
        /// </summary>
        public TbUnit(string familyName)
            : this(familyName, null)
        {
        }

        [DataMember(Name = "FamilyName")]
        public string FamilyName { get; private set; }

        [DataMember(Name = "Unit")]
        public string Unit { get; private set; }
    }
}
