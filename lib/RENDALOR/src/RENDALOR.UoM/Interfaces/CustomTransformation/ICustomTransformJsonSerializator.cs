namespace RENDALOR.UoM.Interfaces.CustomTransformation
{
    /// <summary>Reads and writes user-defined unit transformations as JSON.</summary>
    public interface ICustomTransformJsonSerializator
    {
    }
}
