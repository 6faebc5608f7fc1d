using Toolbox.General.Data;

namespace Toolbox.General.Substance
{
    /// <summary>
    /// Min and Max are nullable, so either bound may be absent, giving a range open on one side.
    /// Each bound has its own qualifier. The unit is free text, not an IUnitInfo.
    /// </summary>
    public interface IQuantitativeRange
    {
        /// <summary>
        /// Minimal qualifier
        /// </summary>
        DataQualifier MinQualifier { get; }

        /// <summary>
        /// Maximum valuqualifier
        /// </summary>
        DataQualifier MaxQualifier { get; }

        /// <summary>
        /// Minimal range value
        /// </summary>
        float? Min { get; }

        /// <summary>
        /// Maximum range value
        /// </summary>
        float? Max { get; }

        /// <summary>
        /// Unit on the component.
        /// </summary>
        string UnitRangeAsText { get; }
    }
}
