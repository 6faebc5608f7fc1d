using System.Collections.Generic;

namespace RENDALOR.Toolbox.CS.Declarations.ToolboxObjectsMetadata
{
    /// <summary>
    /// Content of a database: its size and the endpoint paths it has data for.
    /// </summary>
    public class DatabaseDataInfo
    {
        /// <summary>
        /// Number of data points in the database.
        /// </summary>
        public int Data { get; set; }

        /// <summary>
        /// Endpoint paths with data, nodes joined by '#' (the first node is the endpoint root).
        /// </summary>
        public IReadOnlyList<string> PathsList { get; set; }
    }
}
