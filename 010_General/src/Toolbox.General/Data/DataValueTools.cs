/*
 * Turns data points, scalar values and metadata into display text and key/value dictionaries, and
 * decides whether a data point holds anything usable. IsValid and InvalidReason gate most
 * formatters. Conversion to a preferred unit goes through ConvertData. It first tries a
 * molecular-weight override, then the conversion's own Data or Scallar call, and falls back to the
 * unconverted value when these fail. DataPointText, ScalarToText and TimeToText build strings from
 * the converted result through FormatDouble, which chooses a number format from the magnitude when
 * no significant-digit count is set. Other helpers pick default aggregation types, compare data
 * for sorting, and flatten a description's metadata into a dictionary with unique keys.
 */
using RENDALOR.UoM.Interfaces;
using RENDALOR.UoM.Interfaces.Operations;
using RENDALOR.UoM.Interfaces.SmoothConvert;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Toolbox.General.Metadata;

namespace Toolbox.General.Data;

public static class DataValueTools
{
    public const string DataValueCaption = "Value";
    /// <summary>
    /// Used as the dictionary key for the unconverted value text in MetaDataDictionary.
    /// </summary>
    public const string OriginalDataValueCaption = "Original value";
    public const string OriginalChemCas = "Origin chemical CAS";

    /// <summary>
    /// The order of checks matters. Incomplete calculations are rejected first, and IData instances
    /// are routed to the IData overload so that a range with only min or max counts as valid. A
    /// plain scalar is valid when it has a unit and either a value or a qualitative family.
    /// </summary>
    public static bool IsValid(this IScalarData scalar)
    {
        if (scalar is IIncompleteCalculation)
        {
            return false;
        }
        if (scalar is IData data)
        {
            return IsValid(data);
        }
        // A null scalar also ends here, because the type patterns above never match null.
        if (scalar?.Unit is null)
        {
            return false;
        }
        if (scalar.Value.HasValue)
        {
            return true;
        }
        // A valueless point with NoUnit is rejected before its family is looked at.
        if (scalar.Unit is NoUnit)
        {
            return false;
        }
        if (scalar.Unit.Family is IQualitativeFamily)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// A value, a minimum or a maximum is each enough to make the data valid.
    /// </summary>
    public static bool IsValid(this IData data)
    {
        if (data is IIncompleteCalculation)
        {
            return false;
        }
        // This one prediction type is accepted before the unit check, so it passes even with no
        // unit and no values.
        if (data is IDefinedDataType dataType && dataType.DataType == DataType.PredictionQsar)
        {
            return true;
        }
        if (data?.Unit is null)
        {
            return false;
        }
        if (data.Value.HasValue || data.MaxValue.HasValue || data.MinValue.HasValue)
        {
            return true;
        }
        if (data.Unit is NoUnit)
        {
            return false;
        }
        if (data.Unit.Family is IQualitativeFamily)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// True only for a qualitative family. A null data point, unit or family gives false rather
    /// than throwing.
    /// </summary>
    public static bool IsCategorical(this IScalarData data)
    {
        var f = data?.Unit?.Family;
        if (f is null)
        {
            return false;
        }
        if (f is IQualitativeFamily)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Looks only at the bounds and ignores Value: data with neither min nor max counts as scalar.
    /// The data must not be null.
    /// </summary>
    public static bool IsScalarData(this IData data)
    {
        if (!data.MinValue.HasValue && !data.MaxValue.HasValue)
        {
            return true;
        }
        return false;
    }

    public static bool IsPrediction(this IData data)
    {
        if (data is not IDefinedDataType t)
        {
            return false;
        }
        return DataTypeHelper.IsPrediction(t.DataType);
    }

    /// <summary>
    /// Resolves the target unit in this order. With no collection it returns the original unit, not
    /// failed. With no destination it returns the original unit, failed. A unit destination is
    /// returned as is. A ratio-family source gets the destination family's base unit without any
    /// check. Any other source gets that base unit only if a trial conversion into the family
    /// succeeds.
    /// </summary>
    public static IUnitInfo PreferredUnitString(this IUnitInfo fromUnit, ConversionCollection preferredConv, out bool conversionFailed)
    {
        if (preferredConv is null)
        {
            conversionFailed = false;
            return fromUnit;
        }
        ConvertTo preferredUnit = preferredConv.Destination(fromUnit);
        if (preferredUnit is null)
        {
            conversionFailed = true;
            return fromUnit;
        }
        if (preferredUnit.DestinationIsUnit)
        {
            conversionFailed = false;
            return preferredUnit.ToUnit;
        }
        if (fromUnit.Family is IRatioFamily)
        {
            conversionFailed = false;
            return preferredUnit.QualitativeFamily.BaseUnit;
        }
        // A trial conversion with no value only tests whether the source unit can reach the
        // qualitative family. The converted output is discarded.
        if (fromUnit.ConvertTo(null, preferredUnit.QualitativeFamily, out var _, string.Empty))
        {
            conversionFailed = false;
            return preferredUnit.QualitativeFamily.BaseUnit;
        }
        conversionFailed = true;
        return fromUnit;
    }

    public static string UnknownMetaData(string metaDataTitle)
    {
        return string.Format(Resource1.UnknownMetaData, metaDataTitle);
    }

    /// <summary>
    /// Formatting the template with an empty title leaves only its fixed text, which is then
    /// searched for with an invariant-culture comparison.
    /// </summary>
    public static bool HasUnknownInCaption(string metaDataTitle)
    {
        var unknown = string.Format(Resource1.UnknownMetaData, "");
        return metaDataTitle.Contains(unknown, StringComparison.InvariantCulture);
    }

    /// <summary>
    /// Null gives empty text. Custom families print their family name, prefixed by the unit symbol
    /// when the family is a ratio family with operations. All other units print their symbol.
    /// </summary>
    public static string UnitToString(IUnitInfo info)
    {
        if (info is null)
        {
            return string.Empty;
        }
        if (info.Family is ICustomFamily)
        {
            if (info.Family is IRatioFamily && info.Operations != MathOperation.None)
            {
                return info.Unit + " " + info.Family.Name;
            }
            return info.Family.Name;
        }
        return info.Unit;
    }

    /// <summary>
    /// String metadata is returned as stored. Data metadata goes through FormatNumericMetaData, so
    /// time values get TimeToText. Any other metadata type yields a fixed placeholder sentence.
    /// </summary>
    public static string GetMetaDataText(this IMetaData metaData, IToolboxFormatOptions fo, IFamilyGroup allFamilies)
    {
        if (metaData is IStringMetaData)
        {
            return (metaData as IStringMetaData).Value;
        }
        if (metaData is not IDataMetaData dataMetaData)
        {
            return "Unknown metadata type?";
        }
        return dataMetaData.FormatNumericMetaData(fo, allFamilies);
    }

    /// <summary>
    /// For qualitative units the unit text is the category itself. The family name is optionally
    /// appended in parentheses.
    /// </summary>
    private static string FormatQualitativeUnit(IUnitInfo unit, bool addFamily)
    {
        if (!addFamily)
        {
            return unit.Unit;
        }
        return unit.Unit + " (" + unit.Family.Name + ")";
    }

    /// <summary>
    /// The min must be valid and hold a value. A missing or equal max prints one number. Example:
    /// min 1.5 and max 2, with no significant-digit setting, a period-decimal culture and separator
    /// "-", give "1.50 - 2.00".
    /// </summary>
    public static string GetMinMaxString(IScalarData min, IScalarData max, string notApplicableStr, IToolboxFormatOptions formatOptions)
    {
        if (min == null || !IsValid(min) || !min.Value.HasValue)
        {
            return notApplicableStr;
        }
        string flt = FormatDouble(min.Value.Value, formatOptions);
        // object.Equals on the two nullable doubles compares their values, so equal bounds
        // collapse to a single number.
        if (max == null || !max.Value.HasValue || object.Equals(min.Value, max.Value))
        {
            return flt;
        }
        return flt + " " + formatOptions.RangeSeparator + " " + FormatDouble(max.Value.Value, formatOptions);
    }

    /// <summary>
    /// IData goes to DataPointText with preferred conversion. In that branch skipUnit has no effect
    /// and usedUnit comes from DataPointText. Plain scalars are converted here. usedUnit keeps its
    /// "&lt;no units&gt;" placeholder when the result is qualitative.
    /// </summary>
    public static string ScalarToText(this IScalarData scalarData, IToolboxFormatOptions fo, string smiles, out string usedUnit, bool addFamilyName = false, bool skipUnit = false)
    {
        usedUnit = "<no units>";
        if (scalarData is null || !scalarData.IsValid())
        {
            return Resource1.Data_InvalidData + ": " + InvalidReason(scalarData);
        }
        if (scalarData is IData data)
        {
            return data.DataPointText(fo, smiles, out usedUnit, addFamilyName: addFamilyName);
        }
        // The conversion is read from the format options, so fo must not be null.
        ToolboxConverData data2 = ConvertData(scalarData, fo.Conversion, smiles);
        if (data2.Unit.Family is IQualitativeFamily)
        {
            return FormatQualitativeUnit(data2.Unit, addFamilyName);
        }
        // A missing mean is formatted as 0.
        var flt = data2.Qualifier.ToText() + FormatDouble(data2.MeanValue ?? 0.0, fo);
        usedUnit = data2.Unit.Unit;
        if (!string.IsNullOrEmpty(data2.Unit.Unit) && !skipUnit)
        {
            flt = flt + " " + usedUnit;
        }
        return flt;
    }

    /// <summary>
    /// Main formatter for one data point. Invalid input yields an error type, a timeout text, or
    /// the invalid-data text with its reason. Valid input is converted, then printed as a category,
    /// a mean with an optional range, or a bare or open-ended range. The unit and family name are
    /// appended as the flags request.
    /// </summary>
    public static string DataPointText(this IScalarData dataPoint, IToolboxFormatOptions fo, string smiles, out string usedUnit, bool convert2Preferred = true, bool addFamilyName = false, bool writeUnit = true, string noResultText = "???")
    {
        if (dataPoint is null || !dataPoint.IsValid())
        {
            usedUnit = string.Empty;
            // IsValid rejects every incomplete calculation, so these arrive here. One that is
            // neither an error nor a timeout falls through to the generic invalid text.
            if (dataPoint is IIncompleteCalculation calc)
            {
                if (calc is IErrorCalculation errorCalc)
                {
                    return errorCalc.ErrorType;
                }
                if (calc is ITimeOutCalculation timeOutCalc)
                {
                    return FormatTimeOutCalc(timeOutCalc.Milliseconds);
                }
            }
            return Resource1.Data_InvalidData + ": " + InvalidReason(dataPoint);
        }
        ToolboxConverData data = ConvertData(dataPoint, convert2Preferred ? fo.Conversion : null, smiles);
        // When conversion to the preferred unit yields invalid data, the point is re-read in its
        // own unit, so text is still produced.
        if (!data.IsValid)
        {
            data = ConvertData(dataPoint, (IUnitConversion)null, smiles);
        }
        if (data.IsValid && data.Unit.Family is IQualitativeFamily)
        {
            usedUnit = data.Unit.Family.Name;
            return FormatQualitativeUnit(data.Unit, addFamilyName);
        }
        string text;
        if (data.MeanValue.HasValue)
        {
            // Example, assuming qualifiers that print as empty text and separator "-": mean 5, min
            // 4, max 6 in mg/L give "5.00 (4.00-6.00) mg/L". Unlike GetMinMaxString, no spaces
            // surround the separator.
            text = data.Qualifier.ToText() + FormatDouble(data.MeanValue.Value, fo);
            if (data.MinValue.HasValue && data.MaxValue.HasValue)
            {
                text = text + " (" + data.MinQualifier.ToText() + FormatDouble(data.MinValue.Value, fo) + fo.RangeSeparator + data.MaxQualifier.ToText() + FormatDouble(data.MaxValue.Value, fo) + ")";
            }
        }
        else if (data.MinValue.HasValue && data.MaxValue.HasValue)
        {
            text = data.MinQualifier.ToText() + FormatDouble(data.MinValue.Value, fo) + fo.RangeSeparator + data.MaxQualifier.ToText() + FormatDouble(data.MaxValue.Value, fo);
        }
        else if (data.MinValue.HasValue)
        {
            // Only a lower bound prints an open range such as "4.00-", and only an upper bound
            // prints "-6.00".
            text = data.MinQualifier.ToText() + FormatDouble(data.MinValue.Value, fo) + fo.RangeSeparator;
        }
        else if (data.MaxValue.HasValue)
        {
            text = fo.RangeSeparator + data.MaxQualifier.ToText() + FormatDouble(data.MaxValue.Value, fo);
        }
        else
        {
            text = noResultText;
        }
        // usedUnit is reported as the converted unit symbol even when writeUnit is false.
        usedUnit = data.Unit.Unit;
        if (writeUnit && !string.IsNullOrWhiteSpace(usedUnit))
        {
            text = text + " " + usedUnit;
        }
        if (!addFamilyName)
        {
            return text;
        }
        return text + " (" + data.Unit.Family.Name + ")";
    }

    /// <summary>
    /// Returns true whenever the data carries a molecular weight and its family supports the
    /// override. This holds even if no conversion happens, in which case resultData stays the
    /// input. A converted result is a ScalarData that keeps the qualifier but not min or max.
    /// </summary>
    public static bool TryConvertMixtureData(IScalarData data, IUnitInfo toUnit, out IScalarData resultData, double? specificValue = null)
    {
        resultData = data;
        IDataWithMolWeight dataWithMolWeight;
        IConvertToGramScaleOverrideMolW convertToGramScale;
        if ((dataWithMolWeight = data as IDataWithMolWeight) == null || (convertToGramScale = dataWithMolWeight.Unit.Family as IConvertToGramScaleOverrideMolW) == null)
        {
            return false;
        }
        // A given specificValue replaces the data's own value as the input to convert.
        double? valueToConvert = (specificValue.HasValue ? new double?(specificValue.GetValueOrDefault()) : data.Value);
        double? val = null;
        // Conversion needs a known molecular weight and a target unit. Without them the input is
        // returned unchanged, but the method still reports true.
        if (dataWithMolWeight.MolWeight.HasValue && toUnit != null && convertToGramScale.ConvertToWithOverrideMolWeight(dataWithMolWeight.Unit, valueToConvert, toUnit, out val, dataWithMolWeight.MolWeight.Value))
        {
            resultData = new ScalarData(val, data.Qualifier, toUnit);
        }
        return true;
    }

    /// <summary>
    /// With no conversion the point is wrapped unchanged. Otherwise the molecular-weight path is
    /// tried first. Next comes the conversion's Data call on own value, min and max. If that fails
    /// the point is wrapped unchanged again. On success the three qualifiers are copied over and
    /// the source unit is passed to CheckOrderOfValues.
    /// </summary>
    public static ToolboxConverData ConvertData(this IData dataPoint, IUnitConversion conversion, string smiles)
    {
        if (conversion is null)
        {
            return new ToolboxConverData(dataPoint);
        }
        // The returned flag is ignored. If no preferred unit is found, prefUnit is null and the
        // mixture path leaves the data unconverted.
        conversion.GetPreferredUnit(dataPoint.Unit, out var prefUnit);
        if (TryConvertMixtureData(dataPoint, prefUnit, out var resultData))
        {
            // An unchanged IData from the mixture path is wrapped whole. Any other result carries
            // only mean, qualifier and unit.
            if (resultData is IData resultData2)
            {
                return new ToolboxConverData(resultData2);
            }
            return new ToolboxConverData
            {
                MeanValue = resultData.Value,
                Qualifier = resultData.Qualifier,
                Unit = resultData.Unit
            };
        }
        ConvertData val = default;
        // OwnValue is passed rather than Value, alongside the two bounds.
        if (!conversion.Data(dataPoint.OwnValue, dataPoint.MinValue, dataPoint.MaxValue, dataPoint.Unit, smiles, out val))
        {
            return new ToolboxConverData(dataPoint);
        }
        ToolboxConverData data = new(val)
        {
            Qualifier = dataPoint.Qualifier,
            MinQualifier = dataPoint.MinQualifier,
            MaxQualifier = dataPoint.MaxQualifier
        };
        data.CheckOrderOfValues(dataPoint.Unit);
        return data;
    }

    /// <summary>
    /// Order: own value, then whichever single bound exists, then the midpoint. Example: min 2 and
    /// max 6 give 4. With no value and no bounds the result is null.
    /// </summary>
    public static double? GetDataValue(this IData d)
    {
        if (d.OwnValue.HasValue)
        {
            return d.OwnValue;
        }
        if (!d.MaxValue.HasValue)
        {
            return d.MinValue;
        }
        if (!d.MinValue.HasValue)
        {
            return d.MaxValue;
        }
        return (d.MinValue + d.MaxValue) / 2.0;
    }

    /// <summary>
    /// Plain scalars are converted through Scallar. In both the failure and success branches the
    /// scalar's qualifier is not set on the result.
    /// </summary>
    public static ToolboxConverData ConvertData(this IScalarData dataPoint, IUnitConversion conversion, string smiles)
    {
        if (dataPoint is IData data)
        {
            return data.ConvertData(conversion, smiles);
        }

        if (conversion is null || !conversion.Scallar(dataPoint.Value, dataPoint.Unit, out var scalarValue, out var resultUnit, smiles))
        {
            return new ToolboxConverData
            {
                MeanValue = dataPoint.Value,
                Unit = dataPoint.Unit
            };
        }
        ToolboxConverData data2 = new()
        {
            MeanValue = scalarValue,
            Unit = resultUnit
        };
        data2.CheckOrderOfValues(dataPoint.Unit);
        return data2;
    }

    /// <summary>
    /// Rebuilds an IData from the converted mean, bounds and qualifiers, so the result is in the
    /// preferred unit wherever conversion succeeded.
    /// </summary>
    public static IData ToPreferred(this IData dataPoint, IUnitConversion conversion, string smiles)
    {
        ToolboxConverData data = dataPoint.ConvertData(conversion, smiles);
        return new ToolboxData(data.MeanValue, data.Qualifier, data.Unit, data.MinValue, data.MinQualifier, data.MaxValue, data.MaxQualifier);
    }

    public static IScalarData ToPreferred(this IScalarData dataPoint, IUnitConversion conversion, string smiles)
    {
        if (dataPoint is IData data)
        {
            return data.ToPreferred(conversion, smiles);
        }
        // The rebuilt scalar takes the qualifier from the converted data, which ConvertData does
        // not fill for plain scalars.
        var mixtureConv = dataPoint.ConvertData(conversion, smiles);
        return new ScalarData(mixtureConv.MeanValue, mixtureConv.Qualifier, mixtureConv.Unit);
    }

    /// <summary>
    /// Sort order: invalid data comes before valid data. Data in the same family compares by
    /// ordinal unit text when qualitative, otherwise by Value. Data in different families compares
    /// by family name ordinally. Example: invalid d1 and valid d2 give -1.
    /// </summary>
    public static int CompareData(IData d1, IData d2, string smiles, IUnitConversion conversion, bool inPreferred)
    {
        if (inPreferred)
        {
            // Conversion runs before the validity checks, so validity is judged on the converted
            // data.
            d1 = d1.ToPreferred(conversion, smiles);
            d2 = d2.ToPreferred(conversion, smiles);
        }
        if (!d1.IsValid())
        {
            if (d2.IsValid())
            {
                return -1;
            }
            return 0;
        }
        if (!d2.IsValid())
        {
            return 1;
        }
        if (d1.Unit.Family.Equals(d2.Unit.Family))
        {
            if (d1.Unit.Family is IQualitativeFamily)
            {
                return string.CompareOrdinal(d1.Unit.Unit, d2.Unit.Unit);
            }
            return ((double)d1.Value).CompareTo((double)d2.Value);
        }
        return string.CompareOrdinal(d1.Unit.FamilyName, d2.Unit.FamilyName);
    }

    /// <summary>
    /// Only time-family values get the adaptive time unit. Everything else uses DataPointText with
    /// no SMILES.
    /// </summary>
    public static string FormatNumericMetaData(this IScalarData value, IToolboxFormatOptions fo, IFamilyGroup familyGroup)
    {
        if (!value.Unit.Family.Equals(familyGroup.Time))
        {
            return DataPointText(value, fo, "", out _);
        }
        return TimeToText(value, fo);
    }

    /// <summary>
    /// Converts to hours only to choose a readable unit. Below 0.016666… h it uses seconds, below 1
    /// h minutes, up to 100 h hours, up to 8760 h days, otherwise years. Example: 0.5 h is shown in
    /// minutes, and 200 h in days.
    /// </summary>
    public static string TimeToText(this IScalarData dataPoint, IToolboxFormatOptions fo)
    {
        if (dataPoint is null || !dataPoint.IsValid())
        {
            return Resource1.Data_InvalidData + ": " + InvalidReason(dataPoint);
        }
        // A time family without an "h" unit cannot be ranked, so the value is printed in its own
        // unit.
        if (!dataPoint.Unit.Family.Unit("h", out var hour))
        {
            return dataPoint.DataPointText(fo, "", out _);
        }
        IScalarData hourData = ToolboxGeneralDataTools.ConvertScalar(dataPoint, hour, string.Empty);
        if (hourData is null || !hourData.IsValid())
        {
            return Resource1.Data_InvalidData + ": " + InvalidReason(hourData);
        }
        double hourNum = hourData.Value.Value;
        IUnitInfo output;
        if (hourNum < 1.0)
        {
            if (hourNum < 0.016666666666666666)
            {
                dataPoint.Unit.Family.Unit("Seconds", out output);
            }
            else
            {
                dataPoint.Unit.Family.Unit("Minutes", out output);
            }
        }
        else if (hourNum <= 100.0)
        {
            output = hour;
        }
        else if (hourNum <= 8760.0)
        {
            dataPoint.Unit.Family.Unit("Days", out output);
        }
        else
        {
            dataPoint.Unit.Family.Unit("Years", out output);
        }
        // The unit lookups' results are not checked, so a unit name the family lacks leaves output
        // null and the original unit is printed.
        if (output is null)
        {
            return dataPoint.DataPointText(fo, "", out _);
        }
        IScalarData outputData = ToolboxGeneralDataTools.ConvertScalar(dataPoint, output, string.Empty);
        if (outputData is null)
        {
            return dataPoint.DataPointText(fo, "", out _);
        }
        return outputData.DataPointText(fo, "", out _);
    }

    public static string FormatDouble(double number, IToolboxFormatOptions formatOptions)
    {
        return FormatDouble(number, formatOptions.SignificantDigits, formatOptions.CurrentCulture);
    }

    /// <summary>
    /// Example: 1500 gives "Timeout: 1500ms".
    /// </summary>
    public static string FormatTimeOutCalc(int timeoutMs)
    {
        return $"Timeout: {timeoutMs}ms";
    }

    /// <summary>
    /// Checks in order: error type, timeout text, no data, no unit, then qualitative data (empty
    /// reason). The incomplete-calculation checks come first, so their message wins.
    /// </summary>
    public static string InvalidReason(IScalarData data)
    {
        if (data is IIncompleteCalculation calc)
        {
            if (calc is IErrorCalculation errorCalc)
            {
                return errorCalc.ErrorType;
            }
            if (calc is ITimeOutCalculation timeOutCalc)
            {
                return FormatTimeOutCalc(timeOutCalc.Milliseconds);
            }
        }
        if (data == null)
        {
            return Resource1.Data_NoData;
        }
        if (data.Unit == null)
        {
            return Resource1.Data_NoUnit;
        }
        if (data.Unit.Family is IQualitativeFamily)
        {
            return string.Empty;
        }
        if (data.IsValid())
        {
            return Resource1.Data_NoValue;
        }
        return string.Empty;
    }

    /// <summary>
    /// Uses the invariant culture and the "G" format so the text does not depend on the user's
    /// locale. Example: 0.5 gives "0.5" even in a comma-decimal culture.
    /// </summary>
    public static string TransportDouble(double? number, string nullReplacement = "")
    {
        if (!number.HasValue)
        {
            return nullReplacement;
        }
        return number.Value.ToString("G", CultureInfo.InvariantCulture);
    }

    public static string FormatDouble(double? number, string nullReplacement, int significantDigits = -1, IFormatProvider formatProvider = null)
    {
        if (!number.HasValue)
        {
            return nullReplacement;
        }
        return FormatDouble(number.Value, significantDigits, formatProvider);
    }

    /// <summary>
    /// A positive digit count gives "G" plus that count. Otherwise the format follows the
    /// magnitude. Examples: 0.005 gives "5E-3", 0.05 gives "0.0500", 0.5 gives "0.500", 5 gives
    /// "5.00", 50 gives "50.0", 500 gives "500" and 5000 gives "5E3".
    /// </summary>
    public static string FormatDouble(double number, int significantDigits = -1, IFormatProvider formatProvider = null)
    {
        string format;
        if (significantDigits > 0)
        {
            format = "G" + significantDigits;
        }
        else
        {
            double n = Math.Abs(number);
            if (n < 1.0)
            {
                // Zero and magnitudes below 1E-30 use fixed notation, so they print as "0.00"
                // instead of an exponent.
                if (n < 1E-30)
                {
                    format = "F2";
                }
                else if (n < 0.01)
                {
                    format = "0.##E0";
                }
                else if (n < 0.1)
                {
                    format = "F4";
                }
                else
                {
                    format = "F3";
                }
            }
            else if (n < 10.0)
            {
                format = "F2";
            }
            else if (n < 100.0)
            {
                format = "F1";
            }
            else if (n < 1000.0)
            {
                format = "F0";
            }
            else
            {
                format = "0.##E0";
            }
        }
        // Without a provider, the current culture of the thread decides the decimal and exponent
        // symbols.
        if (formatProvider != null)
        {
            return number.ToString(format, formatProvider);
        }
        return number.ToString(format);
    }

    /// <summary>
    /// Qualitative values and values with no data get no aggregation. All other value types default
    /// to the arithmetic mean.
    /// </summary>
    public static DataAggregationType DefaultAggregationTypeForYData(this DataValueType dataType)
    {
        if (dataType == DataValueType.Qualitative || dataType == DataValueType.NoData)
        {
            return DataAggregationType.None;
        }
        return DataAggregationType.ArithmeticMean;
    }

    public static DataAggregationType DefaultAggregationTypeForXDescriptor(this DataValueType dataType)
    {
        if (dataType == DataValueType.Qualitative || dataType == DataValueType.NoData)
        {
            return DataAggregationType.None;
        }
        return DataAggregationType.ArithmeticMean;
    }

    /// <summary>
    /// Unlike the Y and X defaults, qualitative values aggregate to the highest mode here, and
    /// no-data values to the mode.
    /// </summary>
    public static DataAggregationType DefaultAggregationTypeForReadAcross(this DataValueType dataType)
    {
        return dataType switch
        {
            DataValueType.Qualitative => DataAggregationType.HighestMode,
            DataValueType.NoData => DataAggregationType.Mode,
            _ => DataAggregationType.ArithmeticMean,
        };
    }

    public static DataAggregationType DefaultAggregationTypeForIndependentMOA(this DataValueType dataType)
    {
        return dataType switch
        {
            DataValueType.Qualitative => DataAggregationType.HighestMode,
            DataValueType.NoData => DataAggregationType.Mode,
            _ => DataAggregationType.ArithmeticMean,
        };
    }

    /// <summary>
    /// Values not listed fall back to the enum member's name.
    /// </summary>
    public static string GetDataAggregationName(this DataAggregationType aggregationType)
    {
        return aggregationType switch
        {
            DataAggregationType.None => ResourceDataAggregation.AggregationTypeCaption_All,
            DataAggregationType.ArithmeticMean => ResourceDataAggregation.AggregationTypeCaption_ArithmeticMean,
            DataAggregationType.Minimal => ResourceDataAggregation.AggregationTypeCaption_Minimal,
            DataAggregationType.Maximal => ResourceDataAggregation.AggregationTypeCaption_Maximal,
            DataAggregationType.GeometricMean => ResourceDataAggregation.AggregationTypeCaption_GeometricMean,
            DataAggregationType.Median => ResourceDataAggregation.AggregationTypeCaption_Median,
            DataAggregationType.LowerMedian => ResourceDataAggregation.AggregationTypeCaption_LowerMedian,
            DataAggregationType.HigherMedian => ResourceDataAggregation.AggregationTypeCaption_HigherMedian,
            DataAggregationType.Mode => ResourceDataAggregation.AggregationTypeCaption_Mode,
            DataAggregationType.LowestMode => ResourceDataAggregation.AggregationTypeCaption_LowestMode,
            DataAggregationType.HighestMode => ResourceDataAggregation.AggregationTypeCaption_HighestMode,
            _ => aggregationType.ToString(),
        };
    }

    /// <summary>
    /// Qualitative and no-data units show the preferred unit text when both the family lookup and
    /// the conversion succeed, and their own text otherwise. Numeric units show the converted
    /// number and unit only if the preferred unit, the conversion and the converted value all
    /// exist. Otherwise the raw value is shown. Example: a null value prints "-" and the method
    /// returns false.
    /// </summary>
    public static bool FormatChemicalData(double? value, IUnitInfo unit, string smiles, IUnitConversion conversion, out string result)
    {
        string text;
        string unitText = "";
        if (unit.ValueType == DataValueType.Qualitative || unit.ValueType == DataValueType.NoData)
        {
            if (conversion.GetPreferredFamily(unit, out var _) && conversion.Scallar(null, unit, out var _, out var resultUnit2, smiles))
            {
                text = resultUnit2.Unit;
            }
            else
            {
                text = unit.Unit;
            }
        }
        else
        {
            double? prefValue;
            IUnitInfo resultUnit;
            // The preferred unit found first is overwritten by the unit that Scallar returns.
            if (conversion.GetPreferredUnit(unit, out resultUnit) && conversion.Scallar(value, unit, out prefValue, out resultUnit, smiles) && prefValue.HasValue)
            {
                if (resultUnit.ValueType == DataValueType.NoData || resultUnit.ValueType == DataValueType.Qualitative)
                {
                    text = resultUnit.Unit;
                }
                else
                {
                    text = FormatDouble(prefValue, "-");
                    unitText = ((resultUnit != null) ? (" " + resultUnit.Unit) : "");
                }
            }
            else
            {
                prefValue = value;
                resultUnit = unit;
                text = FormatDouble(prefValue, "-");
                unitText = ((resultUnit != null) ? (" " + resultUnit.Unit) : "");
            }
        }
        result = text + unitText;
        // Success means real text was produced: neither empty nor the "-" placeholder for a
        // missing number.
        return !string.IsNullOrEmpty(text) && !text.Equals("-");
    }

    /// <summary>
    /// A unit text containing "log(" or "log (" marks values that are already logarithmic, so the
    /// range is their difference. Otherwise the range is the decimal log of the ratio. Example: max
    /// 1000 and min 10 give 2. With log units, max 3 and min 1 also give 2. A min of 0 gives
    /// infinity, and a negative ratio gives NaN.
    /// </summary>
    public static double GetLogRange(IUnitInfo unit, double max, double min)
    {
        if (unit.Unit.ToLower().Contains("log(") || unit.Unit.ToLower().Contains("log ("))
        {
            return Math.Abs(max - min);
        }
        return Math.Log10(max / min);
    }

    /// <summary>
    /// Each metadata text is stored under its name. The unconverted value text, with its family
    /// name, goes under the original-value caption. For valid, non-categorical data, raw
    /// invariant-culture numbers and qualifiers are then added under "Data." keys, and blank values
    /// among those are skipped.
    /// </summary>
    public static Dictionary<string, string> MetaDataDictionary(IDescription description, IData aDataData, IFamilyGroup famGroup, ToolboxFormatOptions formatOptions)
    {
        Dictionary<string, string> result = new();
        string keyPrefix = string.Empty;
        bool skipEmptyValues = false;
        // The local function captures keyPrefix and skipEmptyValues. Changing them later affects
        // only later calls, so metadata entries keep empty values and get no prefix.
        void SafeAdd(string key, string value)
        {
            if (skipEmptyValues && string.IsNullOrWhiteSpace(value))
            {
                return;
            }
            key = keyPrefix + key;
            int i = 0;
            string modKey = key;
            // A duplicate key gets a numeric suffix. Example: two "Species" entries become
            // "Species" and "Species_1", and a third becomes "Species_2".
            while (!result.TryAdd(modKey, value))
            {
                modKey = key + "_" + ++i;
            }
        }
        foreach (IMetaData metaData2 in description.AllMetaData)
        {
            string text = GetMetaDataText(metaData2, formatOptions, famGroup);
            SafeAdd(metaData2.Name, text);
        }
        // The text is built without preferred conversion, so usedUnit holds the data's own unit
        // and is written under the Unit key below.
        SafeAdd(OriginalDataValueCaption, DataPointText(aDataData, formatOptions, "", out var usedUnit, convert2Preferred: false, addFamilyName: true));
        if (aDataData != null && IsValid(aDataData) && !IsCategorical(aDataData))
        {
            keyPrefix = "Data.";
            skipEmptyValues = true;
            SafeAdd("Unit", usedUnit);
            SafeAdd("MeanValue", TransportDouble(aDataData.OwnValue));
            SafeAdd("MaxValue", TransportDouble(aDataData.MaxValue));
            SafeAdd("MinValue", TransportDouble(aDataData.MinValue));
            SafeAdd("MinQualifier", aDataData.MinQualifier.ToText());
            SafeAdd("MaxQualifier", aDataData.MaxQualifier.ToText());
            SafeAdd("MeanQualifier", aDataData.Qualifier.ToText());
        }
        return result;
    }
}
