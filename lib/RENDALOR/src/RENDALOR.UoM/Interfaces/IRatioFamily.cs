namespace RENDALOR.UoM.Interfaces
{
    /// <summary>A family of units converted by factors to the family's base unit.</summary>
    public interface IRatioFamily : IUnitFamily
    {
        /// <summary>Gets the units of the family.</summary>
        System.Collections.Generic.IReadOnlyList<IUnitInfo> Units { get; }
    }
}
