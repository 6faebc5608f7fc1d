namespace RENDALOR.Math.Tools
{
    /// <summary>Conversions and checks of nullable numeric data.</summary>
    public static class MathTools
    {
        /// <summary>Determines whether the data holds a missing value (null, NaN or infinite). A null array holds none.</summary>
        public static bool ContainsNulls(double?[] data)
        {
            if (data == null)
            {
                return false;
            }
            foreach (double? value in data)
            {
                if (IsMissing(value))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>Determines whether the matrix holds a missing value (null, NaN or infinite). A null matrix holds none.</summary>
        public static bool ContainsNulls(double?[,] data)
        {
            if (data == null)
            {
                return false;
            }
            foreach (double? value in data)
            {
                if (IsMissing(value))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>Copies nullable data into <paramref name="destination" /> (reused when of the same length, null for null source); nulls become NaN.</summary>
        public static void MakeNotNullableData(double?[] source, ref double[] destination)
        {
            if (source == null)
            {
                destination = null;
                return;
            }
            if (destination == null || destination.Length != source.Length)
            {
                destination = new double[source.Length];
            }
            for (int i = 0; i < source.Length; i++)
            {
                destination[i] = source[i] ?? double.NaN;
            }
        }

        /// <summary>Copies data into a new nullable array (null for null source).</summary>
        public static void MakeNullableData(double[] source, out double?[] destination)
        {
            if (source == null)
            {
                destination = null;
                return;
            }
            destination = new double?[source.Length];
            for (int i = 0; i < source.Length; i++)
            {
                destination[i] = source[i];
            }
        }

        private static bool IsMissing(double? value)
        {
            return !value.HasValue || double.IsNaN(value.Value) || double.IsInfinity(value.Value);
        }
    }
}
