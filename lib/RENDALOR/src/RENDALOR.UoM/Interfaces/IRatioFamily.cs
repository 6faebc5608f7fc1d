namespace RENDALOR.UoM.Interfaces
{
    /// <summary>A family of units converted by factors to the family's base unit.</summary>
    public interface IRatioFamily : IUnitFamily
    {
    }
}
