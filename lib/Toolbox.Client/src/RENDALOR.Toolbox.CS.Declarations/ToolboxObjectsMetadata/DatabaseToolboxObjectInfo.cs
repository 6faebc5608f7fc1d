using System;
using System.Collections.Generic;
using Toolbox.General.Objects;
using Toolbox.General.Substance.QA;

namespace RENDALOR.Toolbox.CS.Declarations.ToolboxObjectsMetadata
{
    /// <summary>
    /// Description of a database.
    /// </summary>
    public class DatabaseToolboxObjectInfo : ToolboxObjectInfo, IToolboxSourceObjectInfo
    {
        /// <summary>
        /// Gets or sets what the database holds; null when the session did not report it.
        /// </summary>
        public DatabaseDataInfo DataInfo { get; set; }

        public SubstanceSourceQaFlag QaFlag { get; set; }

        /// <summary>
        /// Gets or sets a database of data, or an inventory of chemicals only.
        /// </summary>
        public SubstanceSourceType SourceType { get; set; }

        public string IUCLIDLink { get; set; }

        public string IUCLIDDataFilter { get; set; }

        public DateTime IUCLIDUpdateDate { get; set; }

        public IReadOnlyList<string> SubSources { get; set; }
    }
}
