namespace RENDALOR
{
    /// <summary>Identifies an object that a task works on.</summary>
    public interface IObjectId
    {
    }
}
