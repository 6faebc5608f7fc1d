namespace RENDALOR.UoM.Interfaces.SmoothConvert
{
    /// <summary>A value with its range in a unit, as a conversion gives it.</summary>
    public class ConvertData
    {
        public double? MeanValue { get; set; }

        public double? MinValue { get; set; }

        public double? MaxValue { get; set; }

        public IUnitInfo Unit { get; set; }

        /// <summary>Gets a value indicating whether there is a unit and a value, or a label of a qualitative family.</summary>
        public bool IsValid =>
            Unit != null && (MeanValue.HasValue || MinValue.HasValue || MaxValue.HasValue || Unit.Family is IQualitativeFamily);

        /// <summary>
        /// Puts the range back in order after a conversion that reversed the order of values:
        /// swaps a full range whose minimum is above its maximum and returns true;
        /// moves a one-sided bound to the other side and returns false.
        /// </summary>
        public bool CheckOrderOfValues()
        {
            if (MinValue.HasValue && MaxValue.HasValue)
            {
                if (MinValue > MaxValue)
                {
                    (MinValue, MaxValue) = (MaxValue, MinValue);
                }
                return true;
            }
            (MinValue, MaxValue) = (MaxValue, MinValue);
            return false;
        }
    }
}
