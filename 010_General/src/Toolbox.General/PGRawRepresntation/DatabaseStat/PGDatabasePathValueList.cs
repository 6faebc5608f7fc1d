/*
 * Abstract base for named string value arrays keyed by a database path id; Values is null until
 * assigned.
 */
namespace Toolbox.General.PGRawRepresntation.DatabaseStat
{
    public abstract class PGDatabasePathValueList
    {
        public int DatabasePathId { get; set; }
        public string Name { get; set; }
        public string[] Values { get; set; }
    }
}
