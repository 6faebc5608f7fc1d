namespace RENDALOR.UoM.Interfaces.Operations
{
    /// <summary>Transformation of the values of a unit, applied to the value in the unit's linear scale.</summary>
    public enum MathOperation
    {
        None,
        /// <summary>Decimal logarithm: log(mol/L).</summary>
        Log,
        /// <summary>Negative decimal logarithm: -log(mol/L); larger values are smaller amounts.</summary>
        NegativeLog
    }
}
