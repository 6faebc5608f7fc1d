using Toolbox.General.Data;

namespace RENDALOR.Toolbox.CS.Declarations.GapFilling.Options
{
    /// <summary>
    /// Read-across: the prediction aggregates the values of the nearest neighbours.
    /// </summary>
    public class GFReadAcrossOptions
    {
        public GFReadAcrossOptions(DataAggregationType aggregationType, int nearestNeighbours)
        {
            AggregationType = aggregationType;
            NearestNeighbours = nearestNeighbours;
        }

        public DataAggregationType AggregationType { get; }

        public int NearestNeighbours { get; }

        /// <summary>
        /// Gets or sets a value indicating whether the values of the chemicals chosen by the user are taken as they are, with no category around the target.
        /// </summary>
        public bool IsSimpleReadAcross { get; set; }
    }
}
