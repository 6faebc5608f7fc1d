/*
 * Two plain records. The first is a database path row linking its own Id to an endpoint path id,
 * with a data count and an optional new id. The second is a names array per endpoint path id.
 */
namespace Toolbox.General.PGRawRepresntation.DatabaseStat
{
    /// <summary>
    /// this info is encoded into database
    /// </summary>
    public class PGDatabasePaths
    {
        public int Id { get; set; }

        public int EndpointPathId { get; set; }

        public string Endpoint { get; set; }

        public int DataCount { get; set; }

        public int? IdNew { get; set; }

    }

    public class PGRawDatabasePathsNames
    {
        public int EndpointPathId { get; set; }

        public string[] Names { get; set; }
    }
}
