namespace Toolbox.Client.Declarations.GapFilling
{
    /// <summary>
    /// How the data left after a removal are spread over the chemicals (null: as the state has them).
    /// </summary>
    public class DataDistribution
    {
    }
}
