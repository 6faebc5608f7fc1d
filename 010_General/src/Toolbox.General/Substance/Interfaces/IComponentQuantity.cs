using Toolbox.General.Data;
namespace Toolbox.General.Substance
{
    public interface IComponentQuantity : IQuantitativeRange
    {
        /// <summary>
        /// Qualifier about the typical value: less, more or equal.
        /// </summary>
        DataQualifier TypicalQualifier { get; }

        /// <summary>
        /// The typical quantity
        /// </summary>
        float? TypicalValue { get; }

        /// <summary>
        /// Unit of the typical value
        /// </summary>
        string UnitTypicalAsText { get; }
    }
}
