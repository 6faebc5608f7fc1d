namespace Toolbox.General.Data
{
   
    /// <summary>
    /// Range data keeps its stored value in OwnValue; Value on implementations may be derived from
    /// the range, so callers that copy or convert should read OwnValue.
    /// </summary>
    public interface IData : IScalarData, global::System.ICloneable
    {
        double? OwnValue { get; }  // its new thing for range data we HAVE TO STORE OWN VALUEinside data ( becuase algorithm changes from range to Single ...)

        /// <summary>
        /// Either bound may be null, giving an open-ended or single-value item.
        /// </summary>
        double? MinValue { get; }
        double? MaxValue { get; }

        /// <summary>
        /// Each qualifier applies only to its own bound; Qualifier applies to the main value.
        /// </summary>
        DataQualifier MinQualifier { get; }
        DataQualifier MaxQualifier { get; }
    }
}
