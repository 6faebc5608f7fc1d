namespace RENDALOR.UoM.Interfaces.CustomTransformation
{
    /// <summary>A user-defined transformation of the values of a family into the labels of a custom family (bins).</summary>
    public interface ITransformation
    {
        IUnitFamily From { get; }

        ICustomFamily To { get; }

        /// <summary>The label of <see cref="To"/> that a value of <paramref name="unit"/> falls in; null when none.</summary>
        IUnitInfo Transform(double value, IUnitInfo unit);
    }
}
