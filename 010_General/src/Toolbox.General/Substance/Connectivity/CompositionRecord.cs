using RENDALOR.UoM.Interfaces;
using System;
using System.Text;
using Toolbox.General.Data;

namespace Toolbox.General.Substance.Connectivity
{
    /// <summary>
    /// This Component  is a composition position
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <typeparam name="TK">Unit <see cref="IUnitInfo"/> type of Impurity</typeparam>
    [Serializable()]
    public class CompositionRecord<T, TK> : BaseCompositionRecord<TK>, IComponentQuantity, IQuantitativeRange where T : BaseSubstance
    {
        private readonly T _structure;
        /// <summary>
        /// Quantities and units are taken from the given record through the base constructor; only
        /// the structure is stored here.
        /// </summary>
        public CompositionRecord(T structure, BaseCompositionRecord<TK> quanitity) : base(quanitity)
        {
            this._structure = structure;
        }

        /// <summary>
        /// No quantities are set, so FillFullData writes only unit text, if any, and the component
        /// key.
        /// </summary>
        public CompositionRecord(T structure)
        {
            _structure = structure;
        }

        /// <param name="proportionUnitReal"> see <see cref="IUnitInfo.Unit"/> equals the parsed document unit! Conversion should be performed by declaration!</param>
        public CompositionRecord(T structure, DataQualifier proportionRealMinQualifier, float? proportionRealMin, DataQualifier proportionRealMaxQualifier, float? proportionRealMax, DataQualifier proportionTypicalQualifier, float? proportionTypical, TK proportionUnitTypical, TK proportionUnitReal) :
            base(proportionRealMinQualifier,
            proportionRealMin,
            proportionRealMaxQualifier,
            proportionRealMax,
            proportionTypicalQualifier,
            proportionTypical,
            proportionUnitTypical,
            proportionUnitReal)
        {
            _structure = structure;
        }

        /// <summary>
        /// <see cref="T"/> Of this part of the composition
        /// </summary>
        public T Component => _structure;

        /// <summary>
        /// <see cref="ProportionTypical"/> unit String
        /// </summary>
        public virtual string UnitAsText =>
            UnitTypical is string ? (string)Convert.ChangeType(UnitTypical, typeof(string))
            : UnitTypical?.ToString();   // direct conversion to string of single values

        /// <summary>
        /// <see cref="UnitReal"/> unit String
        /// </summary>
        public virtual string UnitRealAsText =>
            UnitReal is string ? (string)Convert.ChangeType(UnitReal, typeof(string))
            : UnitReal == null ? "" : UnitReal.ToString();   // direct conversion to string of single values

       
        /// <summary>
        /// <see cref="ProportionRealMin"/>
        /// </summary>
        public float? Min => ProportionRealMin;
        /// <summary>
        /// <see cref="ProportionRealMax"/>
        /// </summary>
        public float? Max => ProportionRealMax;
       
        /// <summary>
        /// <see cref="UnitRealAsText"/>
        /// </summary>
        public string UnitRangeAsText => UnitRealAsText;
        /// <summary>
        /// <see cref="UnitAsText"/>
        /// </summary>
        public virtual string UnitTypicalAsText =>
            UnitTypical is string ? (string)Convert.ChangeType(UnitTypical, typeof(string))
            : UnitTypical == null ? "" : UnitTypical.ToString();   // direct conversion to string of single values

        /// <summary>
        /// <see cref="UnitReal"/>
        /// </summary>
        public void FillFullData(StringBuilder sbuilder, Func<BaseSubstance, string> structKeySelector)
        {

            // Each value is written only when present, behind a short tag so neighbouring numbers
            // cannot run together. Its qualifier is added only when it is not None. A min of 5 and
            // a max of 10 without qualifiers give "PRMi5PRMa10".
            if (this.ProportionRealMin != null)
            {
                sbuilder.Append("PRMi");
                sbuilder.Append(this.ProportionRealMin);
                if (this.ProportionRealMinQualifier != DataQualifier.None)
                {
                    sbuilder.Append("PRMiQ");
                    sbuilder.Append(this.ProportionRealMinQualifier.ToText());
                }
            }
            if (this.ProportionRealMax != null)
            {
                sbuilder.Append("PRMa");
                sbuilder.Append(this.ProportionRealMax);
                if (this.ProportionRealMaxQualifier != DataQualifier.None)
                {
                    sbuilder.Append("PRMaQ");
                    sbuilder.Append(this.ProportionRealMaxQualifier.ToText());
                }
            }
            if (this.ProportionTypical != null)
            {
                sbuilder.Append("PT");
                sbuilder.Append(this.ProportionTypical);
                if (this.ProportionTypicalQualifier != DataQualifier.None)
                {
                    sbuilder.Append("PTQ");
                    sbuilder.Append(this.ProportionTypicalQualifier.ToText());
                }
            }
            // UnitTypicalAsText returns an empty string for a null unit, so a missing unit adds
            // nothing.
            if (!string.IsNullOrEmpty(this.UnitTypicalAsText))
            {
                sbuilder.Append("PTU");
                sbuilder.Append(this.UnitTypicalAsText);
            }
            // The real unit gets its own tag, so identical typical and real units are both
            // written, e.g. "PTU%PRU%".
            if (!string.IsNullOrEmpty(this.UnitRealAsText))
            {
                sbuilder.Append("PRU");
                sbuilder.Append(this.UnitRealAsText);
            }

            // The structure's key data always comes last, after all quantity and unit tags.
            this.Component.FillKeyData(sbuilder, structKeySelector);
        }
    }
}
