/*
 * Formatting settings: the current and UI cultures, a significant-digit count, list and range
 * separators, whether CAS numbers get dashes, and a unit conversion.
 */
using System;
using System.Globalization;
using RENDALOR.UoM.Interfaces.SmoothConvert;


namespace Toolbox.General
{
    public interface IToolboxFormatOptions
    {
        CultureInfo CurrentCulture { get; }
        CultureInfo CurrentUiCulture { get; }
        Int32 SignificantDigits { get; }
        String ListSeparator { get; }
        String RangeSeparator { get; }
        Boolean CasAddDashes { get; }
        IUnitConversion Conversion { get; }
    }
}
