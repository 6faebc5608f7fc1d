namespace RENDALOR.UoM.Interfaces
{
    /// <summary>A family defined by the user.</summary>
    public interface ICustomFamily : IUnitFamily
    {
    }
}
