/*
 * Holds one nullable double with a DataQualifier and a unit, keeping the unit inside a
 * SerializableUnitInfo wrapper that the Unit property reads through. A unit is effectively set
 * once: SetUnit accepts any unit while none or a NoUnit is stored, and after that only an equal
 * unit. Clear puts NoUnit.UnknownDataType back, so a new unit can be assigned again. Text output
 * is delegated to DataValueTools.ScalarToText.
 */
using System;
using System.Globalization;
using RENDALOR.UoM.Interfaces;
using ToolboxGeneralTools=Toolbox.General.Tools;

namespace Toolbox.General.Data
{
  [Serializable]
  public class ScalarData: IScalarData, ICloneable
  {
    private double? _value = null;
    private DataQualifier _qualifier = DataQualifier.None;
    private ToolboxGeneralTools.SerializableUnitInfo _serUnitInfo = new ToolboxGeneralTools.SerializableUnitInfo();

    public ScalarData(double? value, DataQualifier qualifier, IUnitInfo unit)
    {
      _value = value;
      Qualifier = qualifier;
      Unit = unit;
    }

    /// <summary>
    /// Reads other.Value through the interface, so the copied value is whatever the source's Value
    /// returns, not necessarily its stored field.
    /// </summary>
    public ScalarData(IScalarData other):this(other.Value, other.Qualifier, other.Unit)
    {}

    public ScalarData(double? meanValue, IUnitInfo unit): this(meanValue, DataQualifier.None, unit)
    {
    }

    /// <summary>
    /// Leaves the value null and the qualifier None; only the unit is set.
    /// </summary>
    protected ScalarData(IUnitInfo unit)
    {      
      Unit = unit;
    }

    public ScalarData()
    {}

    public virtual object Clone()
    {
      return new ScalarData(this);
    }

    public virtual double? Value
    {
      get { return _value; }
      set { _value = value; }
    }

    public DataQualifier Qualifier
    {
      get { return _qualifier; }
      set { _qualifier = value; }
    }


    public ToolboxGeneralTools.SerializableUnitInfo SerUnitInfo
    {
      get { return _serUnitInfo; }
      set { _serUnitInfo = value; }
    }
    public IUnitInfo Unit
    {
      get { return _serUnitInfo.Unit; }
      private set { SetUnit(value); }
    }

    public void SetUnit(IUnitInfo unit)
    {
      // A null or NoUnit stored unit accepts anything; an equal unit is accepted and rewrapped;
      // any other unit throws, e.g. a stored real unit followed by a different real unit.
      if (_serUnitInfo.Unit == null || 
          _serUnitInfo.Unit is NoUnit || 
          unit.Equals(_serUnitInfo.Unit)) 
      {
        _serUnitInfo = new ToolboxGeneralTools.SerializableUnitInfo(unit);
      }
      else
      {
        throw new ArgumentException("Unit cannot be changed");
      }
    }

    public virtual void Clear()
    {
      Value = null;
      Qualifier = DataQualifier.None;
      // Resetting to a NoUnit, not null, keeps Unit readable and re-enables SetUnit.
      _serUnitInfo = new ToolboxGeneralTools.SerializableUnitInfo(NoUnit.UnknownDataType);
    }

    public override string ToString()
    {
      string unitAbbrev;
      // The unit abbreviation returned through the out parameter is discarded.
      return DataValueTools.ScalarToText(this, new ToolboxFormatOptions((CultureInfo)null), "", out unitAbbrev, false, false);
    }
  }
}
