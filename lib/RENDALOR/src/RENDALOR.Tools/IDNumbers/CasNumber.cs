using System;
using System.Globalization;

namespace RENDALOR.Tools.IDNumbers
{
    /// <summary>
    /// CAS registry number, kept as its digits read as one number (50-00-0 is 50000).
    /// The last digit is the check digit; 0 stands for no CAS number.
    /// </summary>
    [Serializable]
    public readonly struct CasNumber
    {
        /// <summary>No CAS number.</summary>
        public static readonly CasNumber NoCas = new CasNumber(0);

        private readonly long _value;

        private CasNumber(long value)
        {
            _value = value;
        }

        /// <summary>Gets the digits of the number (50000 for 50-00-0).</summary>
        public long Value => _value;

        public static explicit operator CasNumber(long value) => new CasNumber(value);

        public static explicit operator long(CasNumber cas) => cas._value;

        /// <summary>
        /// True if the number has the CAS form (2 to 7 digits, 2 digits, check digit)
        /// and its last digit is the check digit of the others.
        /// </summary>
        public static bool Validate(long cas)
        {
            if (cas < 10000 || cas > 9999999999)
            {
                return false;
            }

            long digits = cas / 10;
            long sum = 0;
            for (int position = 1; digits > 0; position++, digits /= 10)
            {
                sum += position * (digits % 10);
            }

            return sum % 10 == cas % 10;
        }

        /// <summary>Text of a CAS number: "50-00-0" with dashes, "50000" without.</summary>
        public static string ToCasString(long cas, bool addDashes)
        {
            if (!addDashes)
            {
                return cas.ToString(CultureInfo.InvariantCulture);
            }

            string digits = cas.ToString("D4", CultureInfo.InvariantCulture);
            int length = digits.Length;
            return digits.Substring(0, length - 3) + "-" + digits.Substring(length - 3, 2) + "-" + digits.Substring(length - 1);
        }

        /// <summary>
        /// Reads a CAS number written with dashes ("50-00-0") or as plain digits ("50000").
        /// The check digit is not checked (see <see cref="Validate"/>).
        /// </summary>
        public static bool TryParse(string text, out long cas)
        {
            cas = 0;
            if (string.IsNullOrWhiteSpace(text))
            {
                return false;
            }

            string[] parts = text.Trim().Split('-');
            if (parts.Length == 3)
            {
                if (parts[0].Length < 1 || parts[0].Length > 7 || parts[1].Length != 2 || parts[2].Length != 1)
                {
                    return false;
                }
            }
            else if (parts.Length != 1)
            {
                return false;
            }

            return long.TryParse(string.Concat(parts), NumberStyles.None, CultureInfo.InvariantCulture, out cas);
        }

        /// <summary>True if the text reads as a CAS number whose check digit is right.</summary>
        public static bool IsValidCas(string text)
        {
            return TryParse(text, out long cas) && Validate(cas);
        }

        /// <summary>The number with dashes ("50-00-0"), empty for no CAS number.</summary>
        public override string ToString()
        {
            return _value == 0 ? string.Empty : ToCasString(_value, true);
        }
    }
}
