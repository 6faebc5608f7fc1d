namespace RENDALOR.Math.Base
{
    /// <summary>Basic comparisons of floating point values.</summary>
    public static class MathBase
    {
        /// <summary>Relative tolerance of the comparisons.</summary>
        private const double Tolerance = 1e-12;

        /// <summary>Determines whether a value is zero within the tolerance.</summary>
        public static bool EqualToZero(double value)
        {
            return System.Math.Abs(value) <= Tolerance;
        }

        /// <summary>Determines whether two values are equal within the tolerance (relative to the larger of them, absolute below 1).</summary>
        public static bool EqualValues(double value1, double value2)
        {
            double scale = System.Math.Max(1.0, System.Math.Max(System.Math.Abs(value1), System.Math.Abs(value2)));
            return System.Math.Abs(value1 - value2) <= Tolerance * scale;
        }
    }
}
