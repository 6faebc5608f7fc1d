/*
 * Turns a list of limits into an ordered set of bin labels that serve as the units of a custom
 * qualitative family, and maps a value of a continuous unit to the label of the bin it falls in.
 * The constructor builds one BinLabel for each pair of neighbouring limits. Transform converts the
 * value into ContinuousUnit when it comes in another unit, finds its bin with BinOf and returns
 * that bin's label. Each label points back to its family, so a label converts only to itself or to
 * this same family instance.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using RENDALOR.UoM.Interfaces;
using RENDALOR.UoM.Interfaces.CustomTransformation;
using RENDALOR.UoM.Interfaces.Operations;
using RENDALOR.UoM.Interfaces.ScaleDeclarations;

namespace Toolbox.UI.WPF.Dialogs.GapFilling.Bins.Controller
{
    /// <summary>
    /// The bins of a continuous unit as an ordinal family: one label per bin, "[lower; upper)" (the last bin closed),
    /// and the transformation of a value of the unit into the label of its bin.
    /// </summary>
    public class BinFamily : IQualitativeFamily, ICustomFamily, ITransformation
    {
        /// <summary>
        /// Indexed by bin: _labels[i] is the bin from Limits[i] to Limits[i + 1].
        /// </summary>
        private readonly List<BinLabel> _labels = new List<BinLabel>();

        public BinFamily(string name, IUnitInfo continuousUnit, IReadOnlyList<double> limits)
        {
            Name = name;
            // A new identity is made on every construction, so two families built from the same
            // limits are still different families.
            Identity = Guid.NewGuid();
            ContinuousUnit = continuousUnit;
            // The limits are copied, so later changes to the caller's list do not move the bins.
            Limits = limits.ToList();
            // Fewer than two limits give no bins: Units is then empty and Transform returns null
            // for every value.
            for (var i = 0; i + 1 < Limits.Count; i++)
            {
                // Only the last pair gets a closing bracket, matching BinOf, which counts the top
                // limit in the last bin only; limits 0, 1, 2 give "[0; 1)" and "[1; 2]".
                var text = string.Format(CultureInfo.InvariantCulture, i + 2 == Limits.Count ? "[{0:G4}; {1:G4}]" : "[{0:G4}; {1:G4})", Limits[i], Limits[i + 1]);
                _labels.Add(new BinLabel(this, text));
            }
        }

        public string Name { get; }

        public Guid Identity { get; }

        public string InvCode => string.Empty;

        public string BaseUnitString => string.Empty;

        public IUnitInfo ContinuousUnit { get; }

        /// <summary>
        /// Gets the limits of the bins, from the lowest to the highest (one more than the bins).
        /// </summary>
        public IReadOnlyList<double> Limits { get; }

        /// <summary>
        /// The labels are exposed as the family's units in the order of the limits, so their order
        /// follows the bins.
        /// </summary>
        public IReadOnlyList<IUnitInfo> Units => _labels;

        public IUnitInfo BaseUnit => NoUnit.UnknownDataType;

        public DataValueType UnitType => DataValueType.OrderedSet;

        /// <summary>
        /// The transformation leads from the continuous unit's family to this family.
        /// </summary>
        public IUnitFamily From => ContinuousUnit?.Family;

        public ICustomFamily To => this;

        public ScaleDeclaration GetDeclaration() => null;

        public bool ContainsUnit(string unit) => _labels.Any(l => l.Unit == unit);

        public bool Unit(string unit, out IUnitInfo unitInfo)
        {
            unitInfo = _labels.FirstOrDefault(l => l.Unit == unit);
            return unitInfo != null;
        }

        /// <summary>
        /// The index of the bin a value falls in, or -1 when it lies outside the bins.
        /// </summary>
        public int BinOf(double value)
        {
            for (var i = 0; i + 1 < Limits.Count; i++)
            {
                // A value equal to an inner limit falls in the upper bin. With limits 0, 1, 2, the
                // value 1 gives bin 1 and 2 also gives bin 1 because the last bin is closed, while
                // 2.5, -0.1 and NaN give -1.
                if (value >= Limits[i] && (value < Limits[i + 1] || (i + 2 == Limits.Count && value <= Limits[i + 1])))
                {
                    return i;
                }
            }

            return -1;
        }

        public IUnitInfo Transform(double value, IUnitInfo unit)
        {
            // A null unit or a null ContinuousUnit takes the value as given, with no conversion.
            var converted = unit != null && ContinuousUnit != null && !Equals(unit, ContinuousUnit) ? unit.ConvertTo(value, ContinuousUnit, null) : value;
            // If the conversion yields null, no bin is found and the method returns null.
            var bin = converted.HasValue ? BinOf(converted.Value) : -1;
            return bin < 0 ? null : _labels[bin];
        }

        public override string ToString() => Name;

        private sealed class BinLabel : IUnitInfo
        {
            private readonly BinFamily _family;

            public BinLabel(BinFamily family, string unit)
            {
                _family = family;
                Unit = unit;
            }

            public string Unit { get; }

            public string FamilyName => _family.Name;

            public IUnitFamily Family => _family;

            public DataValueType ValueType => DataValueType.OrderedSet;

            public MathOperation Operations => MathOperation.None;

            public string FullString => $"{Unit} ({FamilyName})";

            public bool CanConvertTo(IUnitInfo toUnit) => ReferenceEquals(toUnit, this);

            /// <summary>
            /// Conversion to any other unit yields null, even for a label of the same family.
            /// </summary>
            public double? ConvertTo(double? value, IUnitInfo toUnit, string structure) => ReferenceEquals(toUnit, this) ? value : null;

            public bool ConvertTo(double? value, IQualitativeFamily toFamily, out IUnitInfo toUnit, string structure)
            {
                toUnit = ReferenceEquals(toFamily, _family) ? this : null;
                return toUnit != null;
            }

            public override string ToString() => Unit;
        }
    }
}
