/*
 * Unit strings for one database path id; Values is null until assigned.
 */
namespace Toolbox.General.PGRawRepresntation.DatabaseStat
{
    public class PGDatabaseUnits
    {
        public int DatabasePathId { get; set; }

        public string[] Values { get; set; }
    }
}
