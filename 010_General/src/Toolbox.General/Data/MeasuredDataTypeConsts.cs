
/*
 * Holds string keys for the parts of a measured value: mean, minimum and maximum values with their
 * qualifiers, plus unit, scale and scale value.
 */
using static Toolbox.General.Data.MeasuredDataTypeConsts;

namespace Toolbox.General.Data
{
    public static class MeasuredDataTypeConsts
    {
        /// <summary>
        /// nameof makes each key equal to its own member name, so renaming a member also changes
        /// the key text.
        /// </summary>
        public const string MeanValue = nameof(MeanValue);
        public const string MaxValue = nameof(MaxValue);
        public const string MinValue = nameof(MinValue);
        public const string MinQualifier = nameof(MinQualifier);
        public const string MaxQualifier = nameof(MaxQualifier);
        public const string MeanQualifier = nameof(MeanQualifier);
        public const string Unit = nameof(Unit);
        public const string ScaleValue = nameof(ScaleValue);
        public const string Scale = nameof(Scale);
    }
}
