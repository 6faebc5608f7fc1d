namespace RENDALOR
{
    /// <summary>Log of a task.</summary>
    public interface IOasisLogSource
    {
    }
}
