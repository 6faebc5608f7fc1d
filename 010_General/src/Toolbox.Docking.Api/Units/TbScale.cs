using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Toolbox.Docking.Api.Units
{
    /// <summary>
    /// Declaration of a unit family (scale), as passed through the docking API.
    /// </summary>
    [DataContract(Name = "TbScale", Namespace = "")]
    [KnownType(typeof(TbRatioScale))]
    [KnownType(typeof(TbNominalScale))]
    [KnownType(typeof(TbOrdinalScale))]
    public abstract class TbScale
    {
        protected TbScale(string name, string familyGroup, Guid identity)
        {
            Name = name;
            FamilyGroup = familyGroup;
            Identity = identity;
        }

        [DataMember(Name = "Name")]
        public string Name { get; private set; }

        [DataMember(Name = "FamilyGroup")]
        public string FamilyGroup { get; private set; }

        [DataMember(Name = "Identity")]
        public Guid Identity { get; private set; }
    }

    /// <summary>
    /// A quantitative scale: values in units convertible to its base unit.
    /// </summary>
    [DataContract(Name = "TbRatioScale", Namespace = "")]
    public class TbRatioScale : TbScale
    {
        public TbRatioScale(string name, string familyGroup, Guid identity, string baseUnit)
            : base(name, familyGroup, identity)
        {
            BaseUnit = baseUnit;
        }

        [DataMember(Name = "BaseUnit")]
        public string BaseUnit { get; private set; }
    }

    /// <summary>
    /// A qualitative scale: values are its labels.
    /// </summary>
    [DataContract(Name = "TbQualitativeScale", Namespace = "")]
    public abstract class TbQualitativeScale : TbScale
    {
        [DataMember(Name = "Labels")]
        List<string> _labels;

        protected TbQualitativeScale(string name, string familyGroup, Guid identity, IEnumerable<string> labels)
            : base(name, familyGroup, identity)
        {
            _labels = labels?.ToList() ?? new List<string>();
        }

        public IReadOnlyList<string> Labels => _labels;
    }

    /// <summary>
    /// A qualitative scale whose labels have no order.
    /// </summary>
    [DataContract(Name = "TbNominalScale", Namespace = "")]
    public class TbNominalScale : TbQualitativeScale
    {
        public TbNominalScale(string name, string familyGroup, Guid identity, IEnumerable<string> labels)
            : base(name, familyGroup, identity, labels)
        {
        }
    }

    /// <summary>
    /// A qualitative scale whose labels are ordered.
    /// </summary>
    [DataContract(Name = "TbOrdinalScale", Namespace = "")]
    public class TbOrdinalScale : TbQualitativeScale
    {
        public TbOrdinalScale(string name, string familyGroup, Guid identity, IEnumerable<string> labels)
            : base(name, familyGroup, identity, labels)
        {
        }
    }
}
