using System.Collections.Generic;

namespace RENDALOR.Toolbox.CS.Declarations.ToolboxObjectsMetadata
{
    /// <summary>
    /// Content of a database: its size and the endpoint paths it has data for.
    /// </summary>
    public class DatabaseDataInfo
    {
        /// <summary>
        /// Gets or sets the number of data points in the database.
        /// </summary>
        public int Data { get; set; }

        /// <summary>
        /// Gets or sets the endpoint paths with data, nodes joined by '#' (the first node is the endpoint root).
        /// </summary>
        public IReadOnlyList<string> PathsList { get; set; }
    }
}
