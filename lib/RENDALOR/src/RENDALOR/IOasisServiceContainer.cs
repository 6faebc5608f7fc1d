namespace RENDALOR
{
    /// <summary>Services available to a task.</summary>
    public interface IOasisServiceContainer
    {
    }
}
