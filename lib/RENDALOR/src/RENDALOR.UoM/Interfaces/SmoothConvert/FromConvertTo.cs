namespace RENDALOR.UoM.Interfaces.SmoothConvert
{
    /// <summary>A conversion of values from one unit to another.</summary>
    public class FromConvertTo
    {
        public FromConvertTo(IUnitInfo from, IUnitInfo to)
        {
            From = from;
            To = to;
        }

        public IUnitInfo From { get; }

        public IUnitInfo To { get; }

        /// <summary>The value in <see cref="To"/>; null when it cannot be converted.</summary>
        public double? Convert(double? value) => From == null || To == null ? null : From.ConvertTo(value, To, null);
    }
}
