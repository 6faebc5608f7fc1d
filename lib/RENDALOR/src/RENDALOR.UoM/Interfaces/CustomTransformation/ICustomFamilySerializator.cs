namespace RENDALOR.UoM.Interfaces.CustomTransformation
{
    /// <summary>Reads and writes user-defined unit families.</summary>
    public interface ICustomFamilySerializator
    {
    }
}
