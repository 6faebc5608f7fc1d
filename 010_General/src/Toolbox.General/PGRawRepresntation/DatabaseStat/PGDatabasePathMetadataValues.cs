/*
 * Empty subclass that gives the shared path value list shape a separate type.
 */
namespace Toolbox.General.PGRawRepresntation.DatabaseStat
{
    public class PgDatabasePathMetadataValues : PGDatabasePathValueList
    {
    }
}
