/*
 * Bundles statistics records as separate lists, which relate to each other through integer keys
 * such as EndpointPathId and DatabasePathId. No list is initialized, so each stays null until a
 * caller assigns it, and consumers must check for that.
 */
using System.Collections.Generic;

namespace Toolbox.General.PGRawRepresntation.DatabaseStat
{
    public class PGDatabaseStat
    {
        public List<PGEndpointPath> EndpointPaths { get; set; }
        public List<PGDatabasePaths> DatabasePaths { get; set; }
        public List<PGDatabaseJsonMetadata> JsonData { get; set; } 
        public List<PGRawDatabasePathsNames> Names { get; set; }
        public List<PgDatabasePathMetadataValues> MetadataValues { get; set; }
        public List<PGDatabasePathDescriptorsUnits> DescriptorsUnits { get; set; }
        public List<PGDatabaseUnits> Units { get; set; }
        public List<PGCustomFamily> Families { get; set; }
    }
}
