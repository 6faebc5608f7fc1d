namespace Toolbox.Docking.Api.Control
{
    /// <summary>
    /// Calculation service offered to a work task.
    /// </summary>
    public interface ITbCalcService
    {
    }
}
