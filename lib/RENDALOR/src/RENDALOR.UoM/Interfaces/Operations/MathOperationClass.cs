namespace RENDALOR.UoM.Interfaces.Operations
{
    public static class MathOperationClass
    {
        /// <summary>
        /// True when a conversion between units with these operations reverses the order of values,
        /// so that a minimum becomes a maximum.
        /// </summary>
        public static bool ShouldSwapMinMax(MathOperation first, MathOperation second)
        {
            return (first == MathOperation.NegativeLog) != (second == MathOperation.NegativeLog);
        }

        /// <summary>The value in the unit from the value in its linear scale.</summary>
        internal static double Apply(MathOperation operation, double value)
        {
            switch (operation)
            {
                case MathOperation.Log:
                    return System.Math.Log10(value);
                case MathOperation.NegativeLog:
                    return -System.Math.Log10(value);
                default:
                    return value;
            }
        }

        /// <summary>The value in the unit's linear scale from the value in the unit.</summary>
        internal static double Revert(MathOperation operation, double value)
        {
            switch (operation)
            {
                case MathOperation.Log:
                    return System.Math.Pow(10, value);
                case MathOperation.NegativeLog:
                    return System.Math.Pow(10, -value);
                default:
                    return value;
            }
        }
    }
}
