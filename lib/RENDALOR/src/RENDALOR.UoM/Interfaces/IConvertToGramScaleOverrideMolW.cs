namespace RENDALOR.UoM.Interfaces
{
    /// <summary>A molar family whose values convert to its gram scale with a given molecular weight.</summary>
    public interface IConvertToGramScaleOverrideMolW
    {
        bool ConvertToWithOverrideMolWeight(IUnitInfo fromUnit, double? value, IUnitInfo toUnit, out double? result, double molWeight);
    }
}
