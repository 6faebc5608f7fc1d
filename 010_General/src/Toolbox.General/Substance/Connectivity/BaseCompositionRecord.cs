using System;
using System.Runtime.Serialization;
using Toolbox.General.Data;

namespace Toolbox.General.Substance.Connectivity
{
    /// <summary>
    /// Abstract class of a <see cref="CompositionRecord{T,TK}"/>. The presented Property are relevant for all derived classes
    /// <para>
    /// These Members are relevant for any composition record, but will not influence derived classes
    /// Suffix <i>real</i> is used for overall composition, <i>typical</i> is used for concentration in a test medium (i.e.)
    /// nutrient medium
    /// </para>
    /// </summary>
    /// <typeparam name="TK">Unit <see cref="RENDALOR.UoM.Interfaces.IUnitInfo"/> type of Impurity</typeparam>
    [Serializable()]
    public abstract class BaseCompositionRecord<TK>
    {
        private readonly float? _proportionRealMax;
        private readonly DataQualifier _proportionRealMaxQualifier;

        private readonly float? _proportionRealMin;
        private readonly DataQualifier _proportionRealMinQualifier;
        private readonly DataQualifier _proportionTypicalQualifier;

        private float? _proportionTypical;

        private TK _unitTypical;
        [OptionalField(VersionAdded = 2)]
        private TK _unitRealBacking;
        [OptionalField(VersionAdded = 1)]
        private TK _unitReal;


        /// <param name="proportionUnitReal"><see cref="RENDALOR.UoM.Interfaces.IUnitInfo"/> the unit used by the document (equaling the documnet)</param>
        protected BaseCompositionRecord(DataQualifier proportionRealMinQualifier, float? proportionRealMin,
            DataQualifier proportionRealMaxQualifier, float? proportionRealMax,
            DataQualifier proportionTypicalQualifier, float? proportionTypical, TK proportionUnitTypical, TK proportionUnitReal)
        {
            _proportionRealMinQualifier = proportionRealMinQualifier;
            _proportionRealMin = proportionRealMin;
            _proportionRealMaxQualifier = proportionRealMaxQualifier;
            _proportionRealMax = proportionRealMax;
            _proportionTypicalQualifier = proportionTypicalQualifier;
            _proportionTypical = proportionTypical;
            _unitTypical = proportionUnitTypical;
            UnitReal = proportionUnitReal;

        }
        protected BaseCompositionRecord(DataQualifier proportionRealMinQualifier, float? proportionRealMin,
            DataQualifier proportionRealMaxQualifier, float? proportionRealMax,
            DataQualifier proportionTypicalQualifier, TK unitRealBacking, TK unitReal)
        {
            _proportionRealMinQualifier = proportionRealMinQualifier;
            _proportionRealMin = proportionRealMin;
            _proportionRealMaxQualifier = proportionRealMaxQualifier;
            _proportionRealMax = proportionRealMax;
            _proportionTypicalQualifier = proportionTypicalQualifier;
            _unitReal = unitReal;
            _unitRealBacking = unitRealBacking;
        }
        protected BaseCompositionRecord(BaseCompositionRecord<TK> brecord)
            : this(brecord.ProportionRealMinQualifier, brecord.ProportionRealMin, brecord.ProportionRealMaxQualifier, brecord.ProportionRealMax,
                  brecord.ProportionTypicalQualifier, brecord.ProportionTypical, brecord.UnitTypical, brecord.UnitReal) { }
        protected BaseCompositionRecord()
        {
            _proportionRealMax = null;
            _proportionRealMin = null;
            _proportionTypical = null;
        }

        /// <summary>
        /// Qualifier for <see cref="ProportionRealMin"/>
        /// </summary>
        public DataQualifier ProportionRealMinQualifier => _proportionRealMinQualifier;

        /// <summary>
        /// Minimum of measured or theoretical proportion of the component in the test substrate, i.e. a chemical 
        /// </summary>
        public float? ProportionRealMin => _proportionRealMin;

        /// <summary>
        /// Qualifier for <see cref="ProportionRealMax"/>
        /// </summary>
        public DataQualifier ProportionRealMaxQualifier => _proportionRealMaxQualifier;

        /// <summary>
        /// Maximum of measured or theoretical proportion of the component in the test substrate, i.e. a chemical 
        /// </summary>
        public float? ProportionRealMax => _proportionRealMax;

        /// <summary>
        /// Qualifier for <see cref="ProportionTypical"/>
        /// </summary>
        public DataQualifier ProportionTypicalQualifier => _proportionTypicalQualifier;

        /// <summary>
        /// Typical proportion of the component in the test substrate, i.e. test medium
        /// </summary>
        public float? ProportionTypical
        {
            get => _proportionTypical;
            set => _proportionTypical = value;
        }
        /// <summary>
        /// <see cref="ProportionRealMinQualifier"/>
        /// </summary>
        public DataQualifier MinQualifier => ProportionRealMinQualifier;
        /// <summary>
        /// <see cref="ProportionRealMaxQualifier"/>
        /// </summary>
        public DataQualifier MaxQualifier => ProportionRealMaxQualifier;
        /// <summary>
        /// <see cref="ProportionTypicalQualifier"/>
        /// </summary>
        public DataQualifier TypicalQualifier => ProportionTypicalQualifier;
        /// <summary>
        /// The <see cref="RENDALOR.UoM.Interfaces.IUnitInfo"/> of the typical value as used by the experiment (or internally).
        /// </summary>
        public TK UnitTypical { get => _unitTypical; set => _unitTypical = value; }
        /// <summary>
        /// Typical value (equal to <see cref="ProportionTypical"/>)
        /// </summary>
        public float? TypicalValue => ProportionTypical;

        /// <summary>
        /// Unit as reported by the study. Unit conversions are invalid to the extend and always upon request of any value in the real unit (either via <see cref="IQuantitativeRange"/> ot via this accessor)
        /// </summary>
        public TK OptionalUnitReal => _unitReal;

        /// <summary>
        /// <para></para>
        /// Unit as reported by the study in the backing field. Direct Data access is not possible through custom serialization. 
        /// Use if you xenserialization, reserialization framework cannot restore private field by bype.
        /// </summary>
        public TK OptionalUnitRealBacking => _unitRealBacking;

        /// <summary>
        /// <para></para>
        /// Unit as reported by the study in the backing field. Direct Data access is not possible through custom serialization. 
        /// Use if you xenserialization, reserialization framework cannot restore private field by bype.
        /// </summary>

        public TK UnitReal
        {
            get
            {
                if (_unitRealBacking != null)
                {
                    if (!_unitRealBacking.Equals(default(TK)))
                    {
                        return _unitRealBacking;
                    }
                }
                return _unitReal;
            }
            private set
            {
                _unitReal = value;
                _unitRealBacking = default(TK);
            }
        }
    }
}
