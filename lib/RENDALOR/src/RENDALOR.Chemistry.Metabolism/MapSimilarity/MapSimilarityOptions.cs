namespace RENDALOR.Chemistry.Metabolism.MapSimilarity
{
    /// <summary>
    /// Options of the grouping of chemicals by the similarity of their metabolic maps.
    /// </summary>
    public class MapSimilarityOptions
    {
    }
}
