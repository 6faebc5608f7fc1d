/*
 * Converts measured values between units, compares and orders them, tests whether one range
 * contains another, and merges several values into one. It handles continuous units and
 * categorical units that belong to a qualitative family. Continuous data goes through
 * ConvertScalar, ConvertData and UnitConvertTo, which try a mixture conversion first and reverse
 * qualifiers and bounds when a conversion decreases. Categorical data is carried as an index into
 * the family's unit list read in reverse order, and GetCategoricalUnitIndex and GetCategoricalUnit
 * must keep that same order. Aggregation picks a path from the first entry's unit, and a Decide
 * method chooses between no result, the first entry, the converted first entry, or turning every
 * entry into a nullable number for AggregateValues.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENDALOR.Math.Base;
using RENDALOR.Math.Statistics;
using RENDALOR.UoM.Interfaces;
using Toolbox.General;
using Toolbox.General.Exceptions;
using Toolbox.General.UoM;

namespace Toolbox.General.Data
{
  /// <summary>
  /// Every member is static and several are extension methods on IScalarData or IData, so calls
  /// written as data.ConvertData(unit, structure) resolve here; the class holds no state.
  /// </summary>
  public static class ToolboxGeneralDataTools
  {
    #region Data convert to categorical unit

    /// <summary>
    /// Only the two value types listed count as continuous; every other DataValueType, including
    /// OrderedSet and FuzzySet, is treated as not continuous.
    /// </summary>
    public static bool IsContinuousData(DataValueType dataType)
    {
      return dataType == DataValueType.BiunivocalSubSet ||
             dataType == DataValueType.RealInterval;
    }

    /// <summary>
    /// Reads unit.ValueType without a null check, so a null unit throws here, while
    /// IsCategoricalData answers false for null.
    /// </summary>
    public static bool IsContinuousData(IUnitInfo unit)
    {
      return IsContinuousData(unit.ValueType);
    }

    /// <summary>
    /// Categorical means the unit's family implements IQualitativeFamily; a null unit gives false
    /// through the null-conditional access.
    /// </summary>
    public static bool IsCategoricalData(IUnitInfo unit)
    {
      return unit?.Family is IQualitativeFamily;
    }

    /// <summary>
    /// Tests whether the conversion increases by converting 1.0 and 1.01 and requiring the second
    /// result to be larger. A plain factor of 1000 gives 1000 and 1010, so true; a mapping such as
    /// x→1/x gives 1 and about 0.990, so false, and callers then reverse qualifiers and swap
    /// bounds. If either conversion returns null, the lifted comparison is false as well.
    /// </summary>
    public static bool IsUnitConversionConsistent(IUnitInfo fromUnit,
      IUnitInfo toUnit,
      string structure)
    {
      double? a = fromUnit.ConvertTo(1.0, toUnit, structure);
      double? b = fromUnit.ConvertTo(1.01, toUnit, structure);
      return a < b;
    }

    /// <summary>
    /// Returns false with both outputs null when no entry is usable; null entries, invalid entries
    /// and entries without a value are skipped. Every used entry must have the first used entry's
    /// unit or an InvalidOperationException is thrown, so nothing is converted here. Ties keep the
    /// earlier entry because both comparisons are strict.
    /// </summary>
    public static bool GetConsistentScalarMinMax(IEnumerable<IScalarData> scalarData,
      out IScalarData min,
      out IScalarData max)
    {
      min = null;
      max = null;

      foreach(IScalarData i_data in scalarData)
      {
        if(i_data == null) continue;
        if(!DataValueTools.IsValid(i_data)) continue;
        if(!i_data.Value.HasValue) continue;

        // The first usable entry seeds both min and max; the two comparisons below then compare it
        // with itself and change nothing.
        if(min == null)
        {
          min = i_data;
          max = i_data;
        }
        else if(!Equals(min.Unit,i_data.Unit))
        {
          throw new InvalidOperationException($"Inconsistent units comparison: {min.Unit} and {i_data.Unit}");
        }

        if(min.Value.Value > i_data.Value.Value) min = i_data;
        if(max.Value.Value < i_data.Value.Value) max = i_data;
      }

      return min != null;
    }

    /// <summary>
    /// Converts data to the given unit.
    /// </summary>
    /// <param name="data">Data to convert.</param>
    /// <param name="toUnit">Unit to which to convert.</param>
    /// <param name="structure">Chemical structure (optional), used for mixture conversion.</param>
    /// <returns>Converted value.</returns>
    public static IScalarData ConvertScalar(this IScalarData data,
      IUnitInfo toUnit,
      string structure)
    {
      // Equal units return the input instance rather than a new object.
      if(Equals(data.Unit,toUnit))
      {
        return data;
      }

      // IData goes through ConvertData, which also converts the minimum and maximum bounds and
      // returns null instead of throwing for invalid data.
      if(data is IData i_data)
      {
        return ConvertData(i_data,toUnit,structure);
      }

      if(!DataValueTools.IsValid(data))
      {
        throw new InvalidOperationException("Cannot convert invalid scalar data");
      }

      // The qualifier is kept for increasing conversions and reversed for decreasing ones, as
      // judged by IsUnitConversionConsistent.
      DataQualifier newQualifier = data.Qualifier;
      // UnitConvertTo turns any conversion exception into null, so a failed conversion does not
      // throw here.
      double? value = UnitConvertTo(data,toUnit,null,structure);

      if(!IsUnitConversionConsistent(data.Unit,toUnit,structure))
      {
        newQualifier = data.Qualifier.GetReversedDataQualifier();
      }

      // ValueToScalarData would return null for a missing value, so that case builds a ScalarData
      // with a null value and the target unit instead; with a value present, a categorical target
      // turns the number into a category unit.
      return value.HasValue
               ? ValueToScalarData(value,newQualifier,toUnit)
               : new ScalarData(value,newQualifier,toUnit);
    }

    /// <summary>
    /// Converts the data to specified unit. For continuous and categorical data.
    /// </summary>
    /// <param name="data">The data.</param>
    /// <param name="toUnit">To unit.</param>
    /// <param name="structure">Chemical simle structure notation, i.e. SMILES structure (needed for MixtureConvertData). If the units are <see cref="MixtureUnit"/>,
    /// the structure is mandatory. An empty string is allowed.</param>
    /// <returns>Returns converted data. If the unit can not be converted, returns NULL.</returns>
    public static double? UnitConvertTo(this IScalarData data,
      IUnitInfo toUnit,
      double? specificValue = null,
      string structure = "")
    {
      double? valueForConvertion;
      IScalarData mixture_convert;
      double? r;

      try
      {
        // A given specificValue replaces the data's Value while the data's unit stays the source
        // unit; ConvertData uses this to convert OwnValue, MinValue and MaxValue one at a time
        // with the same source unit.
        valueForConvertion = specificValue ?? data.Value;

        // A mixture conversion is tried first and, when it applies, its result wins; only
        // otherwise is the unit's own ConvertTo used with the structure.
        if(DataValueTools.TryConvertMixtureData(data,
                                                toUnit,
                                                out mixture_convert,
                                                valueForConvertion))
        {
          r = mixture_convert.Value;
        }
        else
        {
          r = data.Unit.ConvertTo(valueForConvertion,toUnit,structure);
        }
      }
      catch
      {
        // Any exception from either path becomes null, so callers see a failure only as a missing
        // value.
        r = null;
      }

      return r;
    }

    /// <summary>
    /// Checks run in order: equal units return the input instance, invalid data or units that
    /// cannot convert give null, a qualitative target gives a categorical result, and only then are
    /// the numbers converted.
    /// </summary>
    public static IData ConvertData(this IData data,
      IUnitInfo toUnit,
      string structure)
    {
      if(Equals(data.Unit,toUnit))
        return data;

      if(!DataValueTools.IsValid(data))
        return null;

      if(!data.Unit.CanConvertTo(toUnit))
        return null;

      // For a qualitative target the value is mapped to one unit of that family; the result
      // carries no number because the category lives in its unit.
      if(toUnit.Family is IQualitativeFamily i_qualitativeFamily)
      {
        if(data.Unit.ConvertTo(data.Value,
                               i_qualitativeFamily,
                               out IUnitInfo new_unit,
                               structure))
        {
          return new ToolboxData(null,DataQualifier.None,new_unit);
        }
        // When no category is found but both units share a family name, the data's own unit is
        // kept as the category.
        if(data.Unit.FamilyName.Equals(toUnit.FamilyName))
        {
          return new ToolboxData(null,DataQualifier.None,data.Unit);
        }
        return null;
      }


      // OwnValue, not Value, is converted; if it is missing or fails, the whole conversion returns
      // null even when bounds exist.
      double? valueC = data.UnitConvertTo(toUnit,data.OwnValue,structure);

      if(valueC == null)
        return null;

      double? minValueC;
      double? maxValueC;

      // Increasing conversion: the bounds keep their positions and qualifiers. A bound that fails
      // to convert becomes null without failing the whole result.
      if(IsUnitConversionConsistent(data.Unit,toUnit,structure))
      {
        minValueC = data.MinValue.HasValue
                      ? data.UnitConvertTo(toUnit,
                                           data.MinValue,
                                           structure)
                      : null;

        maxValueC = data.MaxValue.HasValue
                      ? data.UnitConvertTo(toUnit,
                                           data.MaxValue,
                                           structure)
                      : null;

        return new ToolboxData(valueC,
                               data.Qualifier,
                               toUnit,
                               minValueC,
                               data.MinQualifier,
                               maxValueC,
                               data.MaxQualifier);
      }

      // Decreasing conversion: the own, minimum and maximum qualifiers are all reversed.
      DataQualifier convertedOwnQualifier =
          data.Qualifier.GetReversedDataQualifier();
      DataQualifier convertedMaxQualifier =
          data.MaxQualifier.GetReversedDataQualifier();
      DataQualifier convertedMinQualifier =
          data.MinQualifier.GetReversedDataQualifier();

      minValueC = data.MinValue.HasValue
                    ? data.UnitConvertTo(toUnit,
                                         data.MinValue,
                                         structure)
                    : null;

      maxValueC = data.MaxValue.HasValue
                    ? data.UnitConvertTo(toUnit,
                                         data.MaxValue,
                                         structure)
                    : null;

      // The converted maximum is passed in the minimum position and the converted minimum in the
      // maximum position, because a decreasing mapping swaps their order. With x→1/x, bounds 2 and
      // 4 become 0.5 and 0.25, so 0.25 is the new minimum and 0.5 the new maximum.
      return new ToolboxData(valueC,
                             convertedOwnQualifier,
                             toUnit,
                             maxValueC,
                             convertedMaxQualifier,
                             minValueC,
                             convertedMinQualifier);
    }

    /// <summary>
    /// Converts data into value for specific continuous unit.
    /// </summary>
    /// <param name="data">Valid continuous data to convert.</param>
    /// <param name="toUnit">Unit to which to convert.</param>
    /// <param name="structure">Chemical structure (optional), used for mixture conversion.</param>
    /// <returns>Converted value. If it is not possible to return, returns NULL.</returns>
    public static double? ConvertContinuousDataToValue(IScalarData data,
      IUnitInfo toUnit,
      string structure,
      out DataQualifier qualifier)
    {
      // The qualifier stays None on each early null return.
      qualifier = DataQualifier.None;

      if(data == null || toUnit == null)
        return null;

      IScalarData converted_ScalarData;

      // Conversion is skipped when both unit strings are empty, or when family name and unit
      // string both match; this compares names, while ConvertScalar compares the unit objects with
      // Equals.
      if((data.Unit.Unit == "" && toUnit.Unit == "") ||
         (data.Unit.Family.Name == toUnit.Family.Name &&
          data.Unit.Unit == toUnit.Unit))
      {
        converted_ScalarData = data;
      }
      else
      {
        // ConvertScalar throws for invalid scalar data; that and any other exception become null
        // here.
        try
        {
          converted_ScalarData = ConvertScalar(data,toUnit,structure);
        }
        catch(Exception)
        {
          return null;
        }
      }

      if(converted_ScalarData == null)
        return null;

      qualifier = converted_ScalarData.Qualifier;

      // A categorical result is reported as its index in the reversed family list, not as its
      // stored value.
      if(IsCategoricalData(converted_ScalarData.Unit))
      {
        int? unitIndex = GetCategoricalUnitIndex(converted_ScalarData.Unit);
        return unitIndex.HasValue
                 ? (double)unitIndex.Value
                 : (double?)null;
      }

      return converted_ScalarData.Value;
    }

    public static IScalarData ConvertContinuousDataToNewScalarData(
      IScalarData data,
      IUnitInfo toUnit,
      string structure)
    {
      // Relies on left-to-right argument evaluation: the out qualifier is set by the first
      // argument before it is read as the second. A null converted value gives a null result.
      return ValueToScalarData(ConvertContinuousDataToValue(data,
                                                            toUnit,
                                                            structure,
                                                            out DataQualifier qualifier),
                               qualifier,
                               toUnit);
    }

    /// <summary>
    /// The index counts from the end of the family's unit list. With units Low, Medium, High the
    /// reversed labels are High, Medium, Low, so "Low" gives 2 and "High" gives 0. The family is
    /// cast to IQualitativeFamily, so a unit from another kind of family throws
    /// InvalidCastException.
    /// </summary>
    public static int? GetCategoricalUnitIndex(IUnitInfo unit)
    {
      if(unit != null)
      {
        List<string> labels = ((IQualitativeFamily)unit.Family).Units.Reverse().Select(x => x.Unit).ToList();

        // An empty family throws instead of returning null.
        if(labels.Count == 0)
        {
          throw new Exception(
            "DataTools.cs : Cannot assign a category value if no labels are present.");
        }

        int index = labels.ToList()
                           .FindIndex(l => l == unit.Unit);
        // A label that is not found gives null only when the unit string is null or empty; any
        // other missing label returns -1.
        if(index < 0 && string.IsNullOrEmpty(unit.Unit))
        {
          return null;
        }

        return index;
      }

      return null;
    }

    public static IUnitInfo GetCategoricalUnit(int index,IQualitativeFamily family)
    {
      // Inverse of GetCategoricalUnitIndex, using the same reversed order; an index outside the
      // family throws ArgumentOutOfRangeException from the list indexer.
      return family.Units.Reverse().ToList()[index];
    }

    /// <summary>
    /// Converts <see cref="double"/> value into <see cref="ScalarData"/>.
    /// </summary>
    /// <param name="value">The value.</param>
    /// <param name="qualifier">The qualifier.</param>
    /// <param name="unit">The unit.</param>
    /// <returns>Returns <see cref="ScalarData"/> or NULL, if the value is missing.</returns>
    public static ScalarData ValueToScalarData(double? value,
      DataQualifier qualifier,
      IUnitInfo unit)
    {
      if(!value.HasValue)
      {
        return null;
      }

      // For a qualitative family the number is taken as a category index and the qualifier is
      // dropped; the given unit only supplies its family.
      if(unit?.Family is IQualitativeFamily family)
      {
        return ValueToCategoricalScalarData(value,family);
      }

      return new ScalarData(value,qualifier,unit);
    }

    public static ScalarData ValueToCategoricalScalarData(double? value,IQualitativeFamily family)
    {
      if(!value.HasValue)
      {
        return null;
      }

      // The cast truncates toward zero, so 1.7 becomes index 1, which with units Low, Medium, High
      // is Medium; the untruncated value is still passed to the new ScalarData.
      IUnitInfo unit = GetCategoricalUnit((int)value.Value,family);
      return new ScalarData(value,unit);
    }

    /// <summary>
    /// Returns the category index of the data in the target family: a matching family name keeps
    /// the data's unit, otherwise the unit's ConvertTo picks a unit of the target family. A failed
    /// conversion or a null unit gives null.
    /// </summary>
    public static int? ConvertCategoricalDataToUnit(IScalarData data,
      IQualitativeFamily toFamily,
      string structure)
    {
      if(data == null)
      {
        return null;
      }

      IUnitInfo unit;
      bool success;
      if(data.Unit.Family.Name == toFamily.Name)
      {
        unit = data.Unit;
        success = true;
      }
      else
      {
        success = data.Unit.ConvertTo(data.Value,toFamily,out unit,structure);
      }

      return success && unit != null ? GetCategoricalUnitIndex(unit) : null;
    }

    /// <summary>
    /// Entries that fail to convert or end without a value are dropped, so the list can be shorter
    /// than the input and positions need not line up with it; categorical targets yield indices.
    /// </summary>
    public static List<double> ConvertDataToValues(IEnumerable<IScalarData> data,
      IUnitInfo toUnit,
      string structure)
    {
      List<double> result = new List<double>();

      foreach(IScalarData i_data in data)
      {
        IScalarData converted = ConvertDataToScalarData(i_data,toUnit,structure);
        if(converted?.Value != null)
        {
          result.Add(converted.Value.Value);
        }
      }
      return result;
    }

    public static IScalarData ConvertDataToScalarData(IScalarData data,
      IUnitInfo toUnit,
      string structure)
    {
      // The target unit chooses the path: a categorical target produces a category result,
      // anything else goes through the continuous conversion.
      return IsCategoricalData(toUnit)
               ? ConvertCategoricalDataToNewScalarData(data,
                                                       (IQualitativeFamily)toUnit.Family,
                                                       structure)
               : ConvertContinuousDataToNewScalarData(data,toUnit,structure);
    }

    public static IScalarData ConvertCategoricalDataToNewScalarData(IScalarData data,IQualitativeFamily toFamily,string structure)
    {
      // A failed conversion yields a null index, which ValueToCategoricalScalarData turns into a
      // null result.
      int? i = ConvertCategoricalDataToUnit(data,toFamily,structure);
      return ValueToCategoricalScalarData(i.HasValue ? i.Value : (double?)null,toFamily);
    }
    #endregion

    /// <summary>
    /// With unitsReverseOrder true the index matches GetCategoricalUnit and
    /// GetCategoricalUnitIndex; with false it counts from the start of the family list, so the same
    /// index picks a different unit.
    /// </summary>
    public static IUnitInfo GetCategoricalUnitByIndex(int unitValue,
      IQualitativeFamily unitFamily,
      bool unitsReverseOrder)
    {
      List<IUnitInfo> categories_index = new List<IUnitInfo>();

      if(unitsReverseOrder)
      {
        categories_index.AddRange(unitFamily.Units.Reverse());
      }
      else
      {
        categories_index.AddRange(unitFamily.Units);
      }

      return categories_index[unitValue];
    }

    /// <summary>
    /// Both values missing count as equal and exactly one missing as different. Otherwise the
    /// qualifiers must match and the values must lie within 0.001% of |valueA|: for A = 100 the
    /// tolerance is 0.001, so 100.0005 matches and 100.002 does not. The tolerance depends only on
    /// A, so swapping the arguments can change the answer, and when A is 0 only an exact 0 matches.
    /// </summary>
    public static bool CompareQualifedNumber(DataQualifier qualiferA,
      double? valueA,
      DataQualifier qualifierB,
      double? valueB)
    {
      if(!valueA.HasValue)
      {
        return !valueB.HasValue;
      }

      if(!valueB.HasValue)
      {
        return false;
      }

      if(!qualiferA.EqualQualifiers(qualifierB))
      {
        return false;
      }

      double Q = Math.Abs(valueA.Value * 0.00001);
      if(Math.Abs(valueA.Value - valueB.Value) > Q)
      {
        return false;
      }

      return true;
    }

    public static bool EqualScalar(this IScalarData dataA,IScalarData dataB,string smiles)
    {
      // B is converted to A's unit first; ConvertScalar throws on invalid non-IData input, and
      // that exception is not caught here.
      IScalarData dataBConverted = ConvertScalar(dataB,dataA.Unit,smiles);
      if(dataBConverted == null)
      {
        return false;
      }

      if(!CompareQualifedNumber(dataA.Qualifier,dataA.Value,dataBConverted.Qualifier,dataBConverted.Value))
      {
        return false;
      }

      return true;
    }

    /// <summary>
    /// The same reference counts as equal before validity is checked. B is converted to A's unit,
    /// then value, minimum and maximum must each match under CompareQualifedNumber, qualifiers
    /// included.
    /// </summary>
    public static bool EqualData(this IData dataA,IData dataB,string smiles)
    {
      if(ReferenceEquals(dataA,dataB))
        return true;

      if(!DataValueTools.IsValid(dataA) ||
         !DataValueTools.IsValid(dataB))
        return false;

      IData dataBConverted = ConvertData(dataB,dataA.Unit,smiles);
      if(dataBConverted == null || !DataValueTools.IsValid(dataBConverted))
      {
        return false;
      }

      if(!CompareQualifedNumber(dataA.Qualifier,dataA.Value,
                                dataBConverted.Qualifier,dataBConverted.Value))
      {
        return false;
      }

      if(!CompareQualifedNumber(dataA.MinQualifier,dataA.MinValue,
                                dataBConverted.MinQualifier,
                                dataBConverted.MinValue))
      {
        return false;
      }

      if(!CompareQualifedNumber(dataA.MaxQualifier,dataA.MaxValue,
                                dataBConverted.MaxQualifier,
                                dataBConverted.MaxValue))
      {
        return false;
      }

      return true;
    }

    /// <summary>
    /// Falls back from the lower bound to the own value and then to the upper bound; with none
    /// present it writes NaN and returns false. GetMaxValue mirrors this, starting from the upper
    /// bound.
    /// </summary>
    public static bool GetMinValue(this IData data,out double minValue)
    {
      if(data.MinValue.HasValue)
      {
        minValue = data.MinValue.Value;
        return true;
      }

      if(data.OwnValue.HasValue)
      {
        minValue = data.OwnValue.Value;
        return true;
      }

      if(data.MaxValue.HasValue)
      {
        minValue = data.MaxValue.Value;
        return true;
      }

      minValue = double.NaN;
      return false;
    }

    public static bool GetMaxValue(this IData data,out double maxValue)
    {
      if(data.MaxValue.HasValue)
      {
        maxValue = data.MaxValue.Value;
        return true;
      }

      if(data.OwnValue.HasValue)
      {
        maxValue = data.OwnValue.Value;
        return true;
      }

      if(data.MinValue.HasValue)
      {
        maxValue = data.MinValue.Value;
        return true;
      }

      maxValue = double.NaN;
      return false;
    }

    /// <summary>
    /// An invalid A sorts before a valid B, while a valid A against an invalid B gives 0. When B
    /// cannot be converted to A's unit, the order falls back to the family names compared
    /// case-insensitively. Among comparable values a missing value sorts after a present one.
    /// </summary>
    public static int CompareData(this IData dataA,IData dataB,string smiles)
    {
      if(!DataValueTools.IsValid(dataA))
      {
        return DataValueTools.IsValid(dataB) ? -1 : 0;
      }
      if(!DataValueTools.IsValid(dataB))
        return 0;

      IData dataBConverted = ConvertData(dataB,dataA.Unit,smiles);
      if(dataBConverted == null || !DataValueTools.IsValid(dataBConverted))
        return string.Compare(dataA.Unit.Family.Name,dataB.Unit.Family.Name,StringComparison.InvariantCultureIgnoreCase);

      double? vA = dataA.Value;
      double? vB = dataBConverted.Value;

      if(!vA.HasValue)
        return vB.HasValue ? 1 : 0;

      if(!vB.HasValue)
        return -1;

      return vA.Value.CompareTo(vB.Value);
    }

    public static bool DataHasValue(IScalarData data)
    {
      // Categorical data has a value when its unit's label belongs to the family; other data has
      // one when its Value is set.
      if(data.Unit.Family is IQualitativeFamily family)
      {
        return data.Unit != null && family.ContainsUnit(data.Unit.Unit);
      }

      return data.Value.HasValue;
    }

    /// <summary>
    /// Tests whether B lies inside A's range after converting B to A's unit; every bound check is
    /// inclusive.
    /// </summary>
    public static bool RangeContains(this IData dataA,IData dataB,string smiles)
    {
      if(!DataValueTools.IsValid(dataA) || !DataValueTools.IsValid(dataB)) return false;

      IData dataBConverted = ConvertData(dataB,dataA.Unit,smiles);
      if(dataBConverted == null) return false;

      double minValue;
      double maxValue;

      // A without any bound has no range, so containment falls back to EqualData.
      if(dataA.MinValue == null && dataA.MaxValue == null)
      {
        return EqualData(dataA,dataBConverted,smiles);
      }

      // A's span comes from the fallbacks of GetMinValue and GetMaxValue, so a one-sided range
      // uses the own value for its missing side.
      if(!dataA.GetMinValue(out minValue) || !dataA.GetMaxValue(out maxValue))
        return false;

      double? valueB = dataBConverted.Value;

      // B's value and its own bounds must all fall inside. With A from 1 to 5 and B of 3 with
      // bounds 2 to 6, the upper bound 6 exceeds 5 and the result is false. A missing B value
      // passes this check because lifted comparisons with null are false.
      if(valueB < minValue || valueB > maxValue)
        return false;

      if(dataBConverted.MinValue.HasValue)
        if(dataBConverted.MinValue < minValue)
          return false;

      if(dataBConverted.MaxValue.HasValue)
        if(dataBConverted.MaxValue > maxValue)
          return false;

      return true;
    }

    public static bool CanAggregateData(IUnitInfo unit,
      DataAggregationType aggregationType)
    {
      // The unit's value type is first mapped by ConvertToKnownValueType before the table below is
      // consulted.
      return CanAggregateData(unit.ValueType.ConvertToKnownValueType(),aggregationType);
    }

    /// <summary>
    /// The allowed sets are written as ranges over the numeric order of DataAggregationType, so
    /// adding or reordering enum members changes which types pass. Value types other than the three
    /// listed allow no aggregation.
    /// </summary>
    public static bool CanAggregateData(DataValueType dataType,
      DataAggregationType aggregationType)
    {
      switch(dataType)
      {
        case DataValueType.BiunivocalSubSet:
          return aggregationType >= DataAggregationType.None &&
                 aggregationType <= DataAggregationType.HighestMode; // allowing all aggregations

        case DataValueType.OrderedSet:
          return (aggregationType >= DataAggregationType.None &&
                  aggregationType <= DataAggregationType.Maximal) ||
                 (aggregationType >= DataAggregationType.Median &&
                  aggregationType <= DataAggregationType.HighestMode); // allowing all except the means

        case DataValueType.FuzzySet:
          return aggregationType == DataAggregationType.None ||
                 aggregationType == DataAggregationType.Mode; // allowing only these

        default:
          return false;
      }
    }

    public static IScalarData AggregateData(
      IReadOnlyList<IScalarData> entryData,IUnitInfo unit,
      DataAggregationType aggregationType,
      string smiles)
    {
      // Needs at least one entry and a non-null first entry; the first entry's unit decides the
      // path for all entries, and the categorical path casts the target unit's family to
      // IQualitativeFamily.
      return IsContinuousData(entryData[0].Unit)
               ? AggregateContinuousData(entryData,unit,aggregationType,smiles)
               : AggregateCategoricalData(entryData,(IQualitativeFamily)unit.Family,aggregationType);
    }

    public static IScalarData AggregateData(
      IReadOnlyList<IScalarData> entryData,
      DataAggregationType aggregationType,
      string smiles)
    {
      // The first entry's unit also becomes the target unit.
      return AggregateData(entryData,entryData[0].Unit,aggregationType,smiles);
    }
    #region AGGREGATION

    /// <summary>
    /// The type is private, so code outside this class can catch it only as Exception.
    /// </summary>
    [Serializable]
    private class DataToolsAggregationException : Exception
    {
      public DataToolsAggregationException(string message) : base(message) { }
    }

    /// <summary>
    /// Outcome chosen by the Decide methods: Null makes the result null, TakeFirst returns the
    /// first entry unchanged, TakeFirstConverted converts only the first entry, and AggregateAll
    /// combines every entry.
    /// </summary>
    private enum DataProcess
    {
      Null = 0,

      TakeFirst = 1,

      TakeFirstConverted = 2,

      AggregateAll = 3
    }

    public static IScalarData AggregateContinuousData(
      IReadOnlyList<IScalarData> entryData,IUnitInfo unit,
      DataAggregationType aggregationType,
      string smiles)
    {
      DataProcess selectedCase = DecideContinuousDataProcessing(aggregationType,entryData,unit);
      switch(selectedCase)
      {
        case DataProcess.TakeFirst:
          // The first entry is returned as the same instance.
          return entryData[0];
        case DataProcess.TakeFirstConverted:
          return ConvertContinuousDataToNewScalarData(entryData[0],
                                                      unit,
                                                      smiles);
        case DataProcess.AggregateAll:
          return AggregateContinuousDataManyValues(unit,entryData,aggregationType,smiles);
        default:
          return null;
      }
    }

    public static IScalarData AggregateCategoricalData(
      IReadOnlyList<IScalarData> entryData,
      IQualitativeFamily unitFamily,
      DataAggregationType aggregationType,
      string smiles = "")
    {
      DataProcess selectedCase = DecideCategoricalDataProcessing(aggregationType,entryData,unitFamily);
      switch(selectedCase)
      {
        case DataProcess.TakeFirst:
          return entryData[0];
        case DataProcess.TakeFirstConverted:
          return ConvertCategoricalDataToNewScalarData(entryData[0],unitFamily,smiles);
        case DataProcess.AggregateAll:
          return AggregateCategoricalDataManyValues(unitFamily,entryData,aggregationType,smiles);
        default:
          return null;
      }
    }

    /// <summary>
    /// Each entry becomes a category index in the target family; failed conversions add null, which
    /// AggregateValues drops. Averaging is not allowed here, so a Median over an even count of
    /// indices throws, and the aggregated index is truncated back to a category.
    /// </summary>
    private static IScalarData AggregateCategoricalDataManyValues(
      IQualitativeFamily toFamily,IReadOnlyList<IScalarData> entryData,DataAggregationType aggregationType,
      string structure = "")
    {
      List<double?> nonAvgData = new List<double?>();

      foreach(IScalarData i_data in entryData)
      {
        int? u = ConvertCategoricalDataToUnit(i_data,
                                              toFamily,
                                              structure);
        nonAvgData.Add(u);
      }

      return ValueToCategoricalScalarData(AggregateValues(nonAvgData,aggregationType,false),toFamily);
    }

    /// <summary>
    /// Entry qualifiers are discarded and the result carries DataQualifier.None; a categorical
    /// toUnit would make ValueToScalarData read the number as an index.
    /// </summary>
    private static IScalarData AggregateContinuousDataManyValues(IUnitInfo toUnit,IEnumerable<IScalarData> entryData,DataAggregationType aggregationType,string structure)
    {
      List<double?> nonAvgData = new List<double?>();

      foreach(IScalarData i_data in entryData)
      {
        double? v = ConvertContinuousDataToValue(i_data,toUnit,structure,out DataQualifier qualifier);
        nonAvgData.Add(v);
      }

      return ValueToScalarData(AggregateValues(nonAvgData, aggregationType, true), DataQualifier.None, toUnit);
    }

    /// <summary>
    /// Weights, when given, must match the entries one to one; an entry is used only when both its
    /// value and its weight are present. With no usable entry the result is null.
    /// </summary>
    public static double? AggregateValues(List<double?> entryData,
      DataAggregationType aggregationType,
      bool canTakeAverage,
      List<double?> relativeWeights = null)
    {
      if(relativeWeights != null && relativeWeights.Count != entryData.Count)
      {
        throw new ArgumentException();
      }

      // This comparer, built with 1e-12, orders and groups the values in the median and mode
      // branches.
      DoubleEqualityComparer comparer = new DoubleEqualityComparer(1e-12);

      List<double> toAgregate = new List<double>();
      List<double> filteredRelativeWeights = null;

      if(relativeWeights is null)
      {
        toAgregate = entryData.Where(d => d.HasValue).Cast<double>().ToList();
      }
      else
      {
        filteredRelativeWeights = new List<double>();
        for(int k=0; k<entryData.Count; ++k)
        {
          if(entryData[k].HasValue && relativeWeights[k].HasValue)
          {
            toAgregate.Add(entryData[k].Value);
            filteredRelativeWeights.Add(relativeWeights[k].Value);
          }
        }
      }

      if(toAgregate.Count == 0) return null;
        
      // If every used value equals the first entry exactly, that value is returned without
      // aggregating, which also skips the checks below, such as the positivity test of
      // GeometricMean and the error for an unhandled type. A null first entry never matches.
      if(toAgregate.All(d => Equals(d,entryData[0])))
        return entryData[0];

      switch(aggregationType)
      {
        case DataAggregationType.Minimal:
          return toAgregate.Min();

        case DataAggregationType.Maximal:
          return toAgregate.Max();

        case DataAggregationType.ArithmeticMean:
          if(relativeWeights == null)
          {
            return toAgregate.Average();
          }
          else
          {
            // Weighted arithmetic mean: values 2 and 4 with weights 1 and 3 give (2 + 12) / 4 =
            // 3.5.
            double sum = 0.0;
            for(int k=0; k<toAgregate.Count; ++k)
            {
              sum += filteredRelativeWeights[k] * toAgregate[k];
            }
            return sum / filteredRelativeWeights.Sum();
          }

        case DataAggregationType.GeometricMean:
          // Averages logarithms and exponentiates: 2 and 8 give exp((ln 2 + ln 8) / 2) = 4. Only
          // the unweighted branch checks positivity.
          double summatres = 0.0;
          if(relativeWeights == null)
          {
            foreach(double v in toAgregate)
            {
              if(v <= 0)
                throw new ArgumentException(
                  "Geometric mean is only defined for positive numbers.");
              summatres += Math.Log(v);
            }

            return Math.Exp(summatres / toAgregate.Count);
          }
          // Weighted form: the exponential of the weight-averaged logarithms.
          for(int k = 0; k<toAgregate.Count; ++k)
          {
            summatres += filteredRelativeWeights[k] * Math.Log(toAgregate[k]);
          }

          return Math.Exp(summatres / filteredRelativeWeights.Sum());

        case DataAggregationType.Median:
        case DataAggregationType.LowerMedian:
        case DataAggregationType.HigherMedian:

          if(relativeWeights == null)
          {
            // An even count picks between the two middle values: for 1, 3, 5, 7 Median gives 4
            // (only when averaging is allowed, otherwise it throws), LowerMedian gives 3 and
            // HigherMedian 5. An odd count returns the middle value for all three types.
            List<double> orderedValues = toAgregate.OrderBy(d => d,comparer).ToList();

            // Easier to solve.
            if(orderedValues.Count % 2 == 0)
            {
              if(aggregationType == DataAggregationType.Median)
              {
                if(canTakeAverage)
                  return (orderedValues[orderedValues.Count / 2 - 1] + orderedValues[orderedValues.Count / 2]) / 2.0;

                throw new ToolboxCalculationException("Cannot take median!");
              }

              if(aggregationType == DataAggregationType.LowerMedian)
                return orderedValues[orderedValues.Count / 2 - 1];

              return orderedValues[orderedValues.Count / 2];
            }

            // Odd number of elements.
            return orderedValues[orderedValues.Count / 2];
          }
          else
          {
            // Keeps each value's position so its weight can still be found after sorting.
            List<Tuple<double,int>> positions2 = new List<Tuple<double,int>>();
            for(int k = 0; k<toAgregate.Count; ++k)
            {
              positions2.Add(new Tuple<double,int>(toAgregate[k],k));
            }

            List<Tuple<double,int>> sortedPositions2 = positions2.OrderBy(vi => vi.Item1,comparer).ToList();
            List<Tuple<double,int,double>> weightedPositions2 = new List<Tuple<double,int,double>>();
            double totalWeight = 0;
            // Each sorted value is paired with the running total of weights up to and including
            // it.
            for(int k = 0; k<sortedPositions2.Count; ++k)
            {
              totalWeight += filteredRelativeWeights[sortedPositions2[k].Item2];
              weightedPositions2.Add(
                new Tuple<double,int,double>(
                  sortedPositions2[k].Item1,
                  sortedPositions2[k].Item2,totalWeight));
            }

            // Returns the first value whose running weight exceeds half the total: values 1, 2, 3
            // with weight 1 each give a half of 1.5 and running totals 1, 2, 3, so 2 is returned.
            // When the half equals a running total exactly, that value and the next are averaged
            // by weight, for all three median types: weights 1, 1, 2 give a half of 2 at value 2,
            // so (2·1 + 3·2) / 3 ≈ 2.67.
            double halfWeight = totalWeight/2;
            for(int k=0; k<weightedPositions2.Count; ++k)
            {
              int ccc = comparer.Compare(halfWeight,weightedPositions2[k].Item3);
              if(ccc < 0)
                return weightedPositions2[k].Item1;
              if(ccc == 0)
              {
                if(!canTakeAverage)
                  throw new ToolboxCalculationException("Cannot take average!");
                double w1 = filteredRelativeWeights[weightedPositions2[k].Item2];
                double w2 = filteredRelativeWeights[weightedPositions2[k+1].Item2];
                return (weightedPositions2[k].Item1*w1 + weightedPositions2[k+1].Item1*w2)/(w1+w2);

              }
            }
            throw new ToolboxCalculationException("Cannot calculate: \"Higher median\"");
          }

        case DataAggregationType.Mode:
        case DataAggregationType.LowestMode:
        case DataAggregationType.HighestMode:

          if(relativeWeights == null)
          {
            // Groups equal values under the comparer and sorts the groups by size; the first
            // group's size is the modal count.
            List<IGrouping<double,double>> group =
                toAgregate.GroupBy(v => v,v => v,comparer).OrderByDescending(gr => gr.Count())
                  .ToList();
            int maxCount = group.First().Count();
            List<IGrouping<double,double>> sameModeGroups = group.Where(gr => gr.Count() == maxCount)
                                                                  .ToList();

            // With several modal groups, Mode throws while LowestMode and HighestMode take the
            // smallest or largest tied value: for 1, 1, 2, 2, 3 they give 1 and 2.
            if(sameModeGroups.Count > 1)
            {
              if(aggregationType == DataAggregationType.Mode)
                throw new ToolboxCalculationException(
                  $"\"Mode\" selected, but {sameModeGroups.Count} groups with {maxCount} values found!");

              List<double> lowestToHighest = sameModeGroups.SelectMany(gr => gr)
                                                            .OrderBy(d => d,comparer)
                                                            .ToList();

              if(aggregationType == DataAggregationType.LowestMode)
                return lowestToHighest.First();

              if(aggregationType == DataAggregationType.HighestMode)
                return lowestToHighest.Last();
            }

            return sameModeGroups.First().First();
          }
          else
          {
            // Weighted mode: groups are ranked by their summed weights instead of their counts,
            // and ties are found with MathBase.EqualValues. For values 1, 2, 2 with weights 3, 1,
            // 1 the group of 1 wins with weight 3 against 2.
            List<Tuple<double,int>> positions = toAgregate.Select((t,i) => new Tuple<double,int>(t,i))
                                                           .ToList();

            List<IGrouping<double,Tuple<double,int>>> group =
                positions.GroupBy(vi => vi.Item1,vi => vi,comparer).OrderByDescending(
                  gr => gr.Sum(vi => filteredRelativeWeights[vi.Item2]),comparer).ToList();
            double maxSummedWeight = group.First().Sum(vi => filteredRelativeWeights[vi.Item2]);
            List<IGrouping<double,Tuple<double,int>>> sameModeGroups = group.Where(
                                                                             gr => MathBase.EqualValues(
                                                                               gr.Sum(
                                                                                 vi => filteredRelativeWeights[
                                                                                   vi.Item2]),maxSummedWeight))
                                                                             .ToList();

            if(sameModeGroups.Count > 1)
            {
              if(aggregationType == DataAggregationType.Mode)
                throw new ToolboxCalculationException(
                  $"\"Mode\" selected, but {sameModeGroups.Count} groups with weight {maxSummedWeight} found!");

              IOrderedEnumerable<double> lowestToHighest = sameModeGroups.Select(gr => gr.Key)
                                                                          .OrderBy(v => v,comparer);
              if(aggregationType == DataAggregationType.LowestMode)
                return lowestToHighest.First();

              if(aggregationType == DataAggregationType.HighestMode)
                return lowestToHighest.Last();
            }

            return sameModeGroups.First().First().Item1;
          }
      }
      // Reached by any type the switch does not handle, such as None, when the values are not all
      // identical.
      throw new ToolboxCalculationException($"Unknown data aggregation type: {aggregationType}");
    }

    // This serves only for completeness (fuzzy interval data are severed in toolbox):
    public static void AggregateValues(out double? mean,
      out double? min,
      out double? max,
      double confLevel,
      List<double?> entryData,
      DataAggregationType aggregationType,
      List<double?> relativeWeights = null)
    {
        // Produces a mean with an interval around it only for ArithmeticMean and GeometricMean;
        // any other type leaves all three outputs null.
        mean = null;
        min = null;
        max = null;

        if(aggregationType != DataAggregationType.ArithmeticMean &&
           aggregationType != DataAggregationType.GeometricMean)
            return;

        List<double> filteredValues = new List<double>();
        List<double> filteredWeights = new List<double>();

        for(int k=0; k<entryData.Count; ++k)
        {
            // An entry is skipped when its value or, with weights, its weight is missing.
            if(entryData[k] == null)
                continue;
            if(relativeWeights != null && relativeWeights[k] == null)
                continue;

            // The geometric mean is computed on logarithms and exponentiated at the end, so values
            // must be positive for a finite result.
            if(aggregationType == DataAggregationType.GeometricMean)
            {
                filteredValues.Add(Math.Log(entryData[k].Value));
            }
            else
            {
                filteredValues.Add(entryData[k].Value);
            }

            if(relativeWeights != null)
                filteredWeights.Add(relativeWeights[k].Value);
        }
        
        if(filteredValues.Count==0)
            return;

        // Weights are scaled so their mean is 1 and their sum equals the number of values: weights
        // 1 and 3 become 0.5 and 1.5; without weights each weight is 1.
        if(relativeWeights == null)
        {
            for(int k=0; k<filteredValues.Count; ++k)
                filteredWeights.Add(1);
        }
        else //Make sure the average weight is 1:
        {
            double meanWeight = filteredWeights.Sum() / filteredValues.Count;
            for(int k=0; k < filteredWeights.Count; ++k)
                filteredWeights[k] = filteredWeights[k] / meanWeight;
        }

        // After scaling, the plain average of weighted values equals the weighted mean: 2 and 4
        // with weights 0.5 and 1.5 become 1 and 6, averaging 3.5.
        for(int k=0; k<filteredValues.Count; ++k)
            filteredValues[k] = filteredValues[k]*filteredWeights[k];

        // A single value yields only a mean; min and max stay null.
        if(filteredValues.Count==1)
        {
            mean = filteredValues[0];
        }
        else
        {
            mean = filteredValues.Average();

            double totalWeight = filteredWeights.Sum();

            double sd = 0;
            for(int i=0; i<filteredValues.Count; ++i)
            {
                sd += Math.Pow(filteredValues[i]-mean.Value,2);
            }
            // Divides by totalWeight − 1, which after normalization is the value count minus one.
            sd = Math.Sqrt(sd/(totalWeight-1));

            // The quantile is requested at (1 + confLevel) / 2 with totalWeight − 1 as the degrees
            // argument; confLevel 0.95 asks for 0.975.
            double tValue =  Statistic.CumulativeDistribution_T_Inverse(
                                (1+confLevel)/2,
                                (int) totalWeight-1);

            // t · sd · sqrt(1 + 1/n) has the form of the half-width of a prediction interval for
            // one new value, symmetric around the mean.
            double deltaV = tValue * sd * Math.Sqrt(1.0 + (1.0/totalWeight));

            min = mean - deltaV;
            max = mean + deltaV;
        }

        // Back-transforming from logarithms turns the symmetric interval into a multiplicative
        // one: log-space bounds m ± d become exp(m)/exp(d) and exp(m)·exp(d).
        if(aggregationType == DataAggregationType.GeometricMean)
        {
            mean = Math.Exp(mean.Value);
            if(min.HasValue)
                min = Math.Exp(min.Value);
            if(max.HasValue)
                max = Math.Exp(max.Value);
        }
    }

    /// <summary>
    /// One entry: a null entry, a null unit or a missing value gives Null, an equal family name and
    /// unit string give TakeFirst, and anything else gives a conversion. Several entries: None
    /// throws DataToolsAggregationException with the resource message and the entry count.
    /// Otherwise the target unit's value type decides between AggregateAll and Null, so a type it
    /// does not allow yields null without an error.
    /// </summary>
    private static DataProcess DecideContinuousDataProcessing(DataAggregationType aggregationType,
      IReadOnlyList<IScalarData> sourceData,
      IUnitInfo recalcUnit)
    {
      if(sourceData.Count == 1)
      {
        if(sourceData[0]?.Unit == null) 
          return DataProcess.Null;

        if(!sourceData[0].Value.HasValue)
          return DataProcess.Null;

        return sourceData[0].Unit.Family.Name == recalcUnit.Family.Name &&
               sourceData[0].Unit.Unit == recalcUnit.Unit
          ? DataProcess.TakeFirst
          : DataProcess.TakeFirstConverted;
      }

      if(aggregationType == DataAggregationType.None)
        throw new DataToolsAggregationException(
          string.Format(Resource1.Exception_TooManyDataForChemical,
                         sourceData.Count));

      return CanAggregateData(recalcUnit,aggregationType)
               ? DataProcess.AggregateAll
               : DataProcess.Null;
    }

    /// <summary>
    /// Same decision for categorical data, except that a single entry needs no value because its
    /// category lies in its unit, and the capability check uses the family's UnitType.
    /// </summary>
    private static DataProcess DecideCategoricalDataProcessing(DataAggregationType aggregationType,
      IReadOnlyList<IScalarData> sourceData,
      IQualitativeFamily recalcFamily)
    {
      if(sourceData.Count == 1)
      {
        if(sourceData[0]?.Unit == null)
          return DataProcess.Null;

        return sourceData[0].Unit.Family.Name == recalcFamily.Name
          ? DataProcess.TakeFirst
          : DataProcess.TakeFirstConverted;
      }

      if(aggregationType == DataAggregationType.None)
      {
        throw new DataToolsAggregationException(string.Format(
                                                  Resource1.Exception_TooManyDataForChemical,
                                                  sourceData.Count));
      }

      return CanAggregateData(recalcFamily.UnitType,aggregationType)
               ? DataProcess.AggregateAll
               : DataProcess.Null;
    }
    #endregion
  }
}
