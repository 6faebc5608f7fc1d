namespace Toolbox.General.Server
{
    /// <summary>A data point at its position (not a QSAR prediction).</summary>
    public interface IPositionalData : IDataPoint
    {
    }
}
