/*
 * Extends ConvertData with separate qualifiers for the mean, min and max values, filled from
 * either a ConvertData or an IData. CheckOrderOfValues(otherUnit) adjusts those qualifiers when
 * MathOperationClass.ShouldSwapMinMax reports that going between this unit's and the other unit's
 * operations reverses ordering.
 */
using RENDALOR.UoM.Interfaces;
using RENDALOR.UoM.Interfaces.SmoothConvert;
using RENDALOR.UoM.Interfaces.Operations;

namespace Toolbox.General.Data
{
  public class ToolboxConverData : ConvertData
  {
    public ToolboxConverData()
    {
    }
    /// <summary>
    /// A plain ConvertData has no qualifiers, so all three keep the default DataQualifier value.
    /// </summary>
    public ToolboxConverData(ConvertData data)
    {
      MeanValue = data.MeanValue;
      MinValue = data.MinValue;
      MaxValue = data.MaxValue;
      Unit = data.Unit;
    }
    public ToolboxConverData(IData data)
    {
      // Takes OwnValue rather than a computed value as the mean.
      MeanValue = data.OwnValue;
      MinValue = data.MinValue;
      MaxValue = data.MaxValue;
      Qualifier = data.Qualifier;
      MinQualifier = data.MinQualifier;
      MaxQualifier = data.MaxQualifier;
      Unit = data.Unit;
    }
    public DataQualifier Qualifier
    {
      get;
      set;
    }
    public DataQualifier MinQualifier
    {
      get;
      set;
    }
    public DataQualifier MaxQualifier
    {
      get;
      set;
    }

    public void CheckOrderOfValues(IUnitInfo otherUnit)
    {
      // Nothing changes when Unit is null or the operations do not call for a swap.
      if ((Unit != null) && (MathOperationClass.ShouldSwapMinMax(Unit.Operations, otherUnit.Operations)))
      {
        Qualifier = Qualifier.GetReversedDataQualifier();
        // When the base overload returns true, both bounds are treated as present: their
        // qualifiers trade places and each is reversed.
        if (CheckOrderOfValues())
        {
          (MinQualifier, MaxQualifier) = (MaxQualifier.GetReversedDataQualifier(), MinQualifier.GetReversedDataQualifier());
          return;
        }
        // Otherwise a single bound's qualifier moves to the opposite side, reversed; if both are
        // set, MinQualifier is the one moved and MaxQualifier is overwritten.
        if (MinQualifier != DataQualifier.None)
        {
          MaxQualifier = MinQualifier.GetReversedDataQualifier();
          MinQualifier = DataQualifier.None;
        }
        else if (MaxQualifier != DataQualifier.None)
        {
          MinQualifier = MaxQualifier.GetReversedDataQualifier();
          MaxQualifier = DataQualifier.None;
        }
      }
    }
  }
}
