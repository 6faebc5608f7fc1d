/*
 * Adds no members; it reuses the name, values and path id of its abstract base.
 */
namespace Toolbox.General.PGRawRepresntation.DatabaseStat
{
    public class PGDatabasePathDescriptorsUnits : PGDatabasePathValueList
    {
    }
}
