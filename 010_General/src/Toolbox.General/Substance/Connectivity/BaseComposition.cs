/*
 * Holds a composition's purity range, its unit text, the qualifiers for each bound and its IUCLID
 * naming, and derives a content hash from them. Constructors chain down to the parameterless one,
 * which clears the range and sets both qualifiers to None before the other constructors fill in
 * fields. FillData writes the range and unit into a builder, and ComputeHash turns that text into
 * a 128-bit CityHash Guid. Hash caches the result in HasheOfSubstance on first read.
 */
using System;
using System.Data.HashFunction.CityHash;
using System.Text;
using Newtonsoft.Json;
using Toolbox.General.Data;
using Toolbox.General.IUCLID;
using Toolbox.General.IUCLID.Id;

namespace Toolbox.General.Substance.Connectivity;

[Serializable]
public abstract class BaseComposition : IQuantitativeRange, IIUCLIDNamedEntity, IIUCLIDId
{
    private float? _degreeOfPuritiMax;

    private float? _degreeOfPuritiMin;

    private DataQualifier _minDataQualifier;

    private DataQualifier _maxDataQualifier;

    /// <summary>
    /// Cache for Hash, where Guid.Empty means not yet computed. It is excluded from serialization,
    /// so it comes back empty after deserialization and is rebuilt on the next read.
    /// </summary>
    [NonSerialized]
    protected Guid HasheOfSubstance;

    protected string Units;

    /// <summary>
    /// Copies a range from another source. The qualifiers are set after the chained constructors
    /// have run, so they overwrite the None defaults.
    /// </summary>
    protected BaseComposition(IQuantitativeRange composition):this(composition.Min,composition.Max,composition.UnitRangeAsText)
    {
        _minDataQualifier = composition.MinQualifier;
        _maxDataQualifier = composition.MaxQualifier;
    }

    protected BaseComposition(float? degreeOfPuritiMin, float? degreeOfPuritiMax, string units):this()
    {
        _degreeOfPuritiMin = degreeOfPuritiMin;
        _degreeOfPuritiMax = degreeOfPuritiMax;
        Units = units;
    }

    protected BaseComposition()
    {
        _degreeOfPuritiMin = null;
        _degreeOfPuritiMax = null;
        Units = null;
        _minDataQualifier = DataQualifier.None;
        _maxDataQualifier = DataQualifier.None;
    }

    public float? DegreeOfPuritiMin
    {
        get
        {
            return _degreeOfPuritiMin;
        }

        protected set
        {
            _degreeOfPuritiMin = value;
        }
    }

    public float? DegreeOfPuritiMax
    {
        get
        {
            return _degreeOfPuritiMax;
        }

        protected set
        {
            _degreeOfPuritiMax = value;
        }
    }

    public virtual string UnitAsText => Units;

    /// <summary>
    /// Computed on first access with the SMILES structure key and then stored, so later changes to
    /// the range do not alter the value already cached.
    /// </summary>
    public Guid Hash => HasheOfSubstance.Equals(Guid.Empty) ? HasheOfSubstance = ComputeHash(x => x.StructureAsSmiles) : HasheOfSubstance;

    public string HashString => Hash.ToString("N");

    public float? Min => DegreeOfPuritiMin;

    public float? Max => DegreeOfPuritiMax;

    public DataQualifier MinQualifier
    {
        get
        {
            return _minDataQualifier;
        }
        set
        {
            _minDataQualifier = value;
        }
    }

    public DataQualifier MaxQualifier
    {
        get
        {
            return _maxDataQualifier;
        }
        set
        {
            _maxDataQualifier = value;
        }
    }

    public string UnitRangeAsText => Units;

    public string IUCLIDName { get; set; }

    public string IUCLIDEntityId { get; set;  }
    public IUCLIDIdType Type => IUCLIDIdType.Composition;


    public Guid ComputeHash(Func<BaseSubstance, string> structKeySelector)
    {
        StringBuilder stringBuilder = new StringBuilder();
        FillData(stringBuilder, structKeySelector);
        var cityHashConfig = new CityHashConfig { HashSizeInBits = 128 };

        return CityHashFactory.Instance.Create(cityHashConfig).ComputeHashGuid(stringBuilder.ToString());
    }

    /// <summary>
    /// Writes min, max and unit separated by bars, and a null bound adds nothing. For example, min
    /// 10, max 20 and unit "%" give "10|20|%", while a missing min gives "|20|%". The base form
    /// does not call the key selector.
    /// </summary>
    public virtual void FillData(StringBuilder sbuilder, Func<BaseSubstance, string> structKeySelector)
    {
        sbuilder.Append(DegreeOfPuritiMin).Append('|');
        sbuilder.Append(DegreeOfPuritiMax).Append('|');
        sbuilder.Append(Units);
    }
}
