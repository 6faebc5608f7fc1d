/*
 * Extends ScalarData with optional min and max values and their qualifiers, so one data point can
 * carry a range. The stored value is exposed as OwnValue, while the Value getter is overridden to
 * return DataValueTools.GetDataValue computed from the whole point. Constructors that copy from an
 * IData read OwnValue, so they copy the stored value rather than the computed one. Clear empties
 * the range fields after the base reset.
 */
using System;
using System.Globalization;
using RENDALOR.UoM.Interfaces;

namespace Toolbox.General.Data
{
  [Serializable]
  public class ToolboxData : ScalarData, IData
  {
    private double? _maxValue = null;
    private double? _minValue = null;
    private DataQualifier _minQualifier = DataQualifier.None;
    private DataQualifier _maxQualifier = DataQualifier.None;

    protected ToolboxData()
    {}

    public ToolboxData(double? value, DataQualifier qualifier, IUnitInfo unit)
      : base(value, qualifier, unit)
    {
    }

    /// <summary>
    /// Copies every field but puts overrideUnit in place of the source unit; the new object has no
    /// unit yet, so SetUnit cannot throw here.
    /// </summary>
    public ToolboxData(ToolboxData data, IUnitInfo overrideUnit)
      : this(data.OwnValue, data.Qualifier, overrideUnit, data.MinValue, data.MinQualifier, data.MaxValue, data.MaxQualifier)
    {
    }

    /// <summary>
    /// The value, qualifier and unit go through the base constructor first; range fields are then
    /// set directly.
    /// </summary>
    public ToolboxData(double? value, DataQualifier qualifier, IUnitInfo unit, double? minValue, DataQualifier minQualifier, double? maxValue, DataQualifier maxQualifier)
      :this(value, qualifier, unit)
    {
      MinQualifier = minQualifier;
      MinValue = minValue;
      MaxQualifier = maxQualifier;
      MaxValue = maxValue;
    }


    /// <summary>
    /// Only the unit is set; all values stay null and qualifiers None.
    /// </summary>
    public ToolboxData(IUnitInfo unit) : base(unit)
    {
    }

    /// <summary>
    /// Uses scalar.Value, so for an IData source the computed value becomes this object's own
    /// value; range fields are copied only when the source is an IData.
    /// </summary>
    public ToolboxData(IScalarData scalar):this(scalar.Value, scalar.Qualifier, scalar.Unit)
    {
      IData scalarData = scalar as IData;
      if (scalarData == null)
        return;
      MinValue = scalarData.MinValue;
      MaxValue = scalarData.MaxValue;
      MinQualifier = scalarData.MinQualifier;
      MaxQualifier = scalarData.MaxQualifier;
    }

    public ToolboxData(IData mData): base(mData.OwnValue, mData.Qualifier, mData.Unit)
    {
      MinValue = mData.MinValue;
      MaxValue = mData.MaxValue;
      MinQualifier = mData.MinQualifier;
      MaxQualifier = mData.MaxQualifier;
    }

    public double? MinValue 
    { 
      get { return _minValue; }
      set { _minValue = value; }
    }

    public double? MaxValue 
    { 
      get { return _maxValue; }
      set { _maxValue = value; }
    }

    public DataQualifier MinQualifier 
    { 
      get { return _minQualifier; } 
      set { _minQualifier = value; }
    }

    public DataQualifier MaxQualifier
    { 
      get { return _maxQualifier; } 
      set { _maxQualifier = value; }
    }

    public double? OwnValue
    {
      // base.Value skips the override, returning the stored field instead of the computed value.
      get { return base.Value; }
      set { base.Value = value; }
    }

    public override double? Value
    {
      get { return DataValueTools.GetDataValue(this); }
    }

    public override object Clone()
    {
      return new ToolboxData(this);
    }

    public override void Clear()
    {
      // The base reset clears value, qualifier and unit before the range fields here.
      base.Clear();
      MinValue = null;
      MaxValue = null;
      MinQualifier = DataQualifier.None;
      MaxQualifier = DataQualifier.None;
    }

    public override string ToString()
    {
      string unitAbbrev;
      // The unit abbreviation returned through the out parameter is discarded.
      return DataValueTools.DataPointText(this, new ToolboxFormatOptions((CultureInfo)null), "", out unitAbbrev, true, false, true, "???");
    }
  }
}
