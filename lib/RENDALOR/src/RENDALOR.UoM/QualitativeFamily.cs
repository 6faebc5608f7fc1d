/*
 * Holds the labels of a nominal or ordinal scale as UnitInfo objects in their given order, plus an
 * empty-named base unit that stands for no data. A label converts by its position: the label at
 * index i goes to index i of another qualitative family with the same label count. Within the same
 * family, a label maps to itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENDALOR.UoM.Interfaces;
using RENDALOR.UoM.Interfaces.Operations;
using RENDALOR.UoM.Interfaces.ScaleDeclarations;

namespace RENDALOR.UoM
{
    /// <summary>
    /// Ordered labels of a nominal or ordinal scale. A label converts to the label at the same
    /// place of another qualitative family with as many labels.
    /// </summary>
    public class QualitativeFamily : UnitFamily, IQualitativeFamily
    {
        private readonly List<UnitInfo> _labels;
        private readonly UnitInfo _baseUnit;
        private readonly bool _ordinal;

        internal QualitativeFamily(string name, Guid identity, string invCode, string groupName, bool ordinal, IEnumerable<string> labels)
            : base(name, identity, invCode, groupName)
        {
            _ordinal = ordinal;
            // Each label becomes a unit with factor 1 and no operation, so label order is the only
            // thing that carries meaning.
            _labels = labels.Select(l => new UnitInfo(this, l, null, 1, MathOperation.None, DataValueType.Qualitative)).ToList();
            // The base unit is kept out of Units but is included in AllUnits, so Unit(null) or
            // Unit("") finds it by way of UnitFamily.Unit.
            _baseUnit = new UnitInfo(this, string.Empty, null, 1, MathOperation.None, DataValueType.NoData);
        }

        public IReadOnlyList<IUnitInfo> Units => _labels;

        public IUnitInfo BaseUnit => _baseUnit;

        public DataValueType UnitType => _ordinal ? DataValueType.OrderedSet : DataValueType.FuzzySet;

        public override string BaseUnitString => string.Empty;

        internal override IEnumerable<UnitInfo> AllUnits => _labels.Append(_baseUnit);

        public bool ContainsUnit(string unit) => _labels.Any(l => l.Unit == unit);

        public override ScaleDeclaration GetDeclaration()
        {
            QualitativeScaleDeclaration declaration = _ordinal ? new OrdinalScaleDeclaration() : new NominalScaleDeclaration();
            declaration.Name = Name;
            declaration.FamilyGroup = GroupName;
            declaration.Identity = Identity;
            declaration.Labels = _labels.Select(l => l.Unit).ToList();
            return declaration;
        }

        internal override bool CanConvert(UnitInfo from, IUnitInfo to)
        {
            // Conversion is possible within the same family, or to any qualitative family with as
            // many labels; the label names are never compared.
            return to?.Family is IQualitativeFamily toFamily && (Equals(toFamily) || toFamily.Units.Count == _labels.Count);
        }

        internal override bool ConvertTo(UnitInfo from, IQualitativeFamily toFamily, out IUnitInfo toUnit)
        {
            toUnit = null;
            if (toFamily == null)
            {
                return false;
            }
            if (Equals(toFamily))
            {
                toUnit = from;
                return true;
            }
            if (toFamily.Units.Count != _labels.Count)
            {
                return false;
            }
            // IndexOf compares by unit string and family. For example, with labels {low, mid,
            // high} mapped to {L, M, H}, mid has index 1 and maps to M. The base unit is not in
            // _labels, so its index is -1 and it maps to the target's base unit.
            int index = _labels.IndexOf(from);
            toUnit = index < 0 ? toFamily.BaseUnit : toFamily.Units[index];
            return true;
        }
    }
}
