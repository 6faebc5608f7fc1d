using System;
using System.Globalization;

namespace RENDALOR.Localization
{
    public static class StringExtensions
    {
        /// <summary>
        /// The format filled with the arguments; the format itself when it does not fit them (a translated text with other placeholders).
        /// </summary>
        public static string SafeFormat(this string format, params object[] args)
        {
            try
            {
                return string.Format(CultureInfo.CurrentCulture, format, args);
            }
            catch (FormatException)
            {
                return format;
            }
        }
    }
}
