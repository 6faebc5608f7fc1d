/*
 * Pairs an endpoint path integer key with JSON text held as a plain string.
 */
namespace Toolbox.General.PGRawRepresntation.DatabaseStat
{
    public class PGDatabaseJsonMetadata
    {
        public int EndpointPathId { get; set; }

        public string JSonData { get; set; }
    }
}
