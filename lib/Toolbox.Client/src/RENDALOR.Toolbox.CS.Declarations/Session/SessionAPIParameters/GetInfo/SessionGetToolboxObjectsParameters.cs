using System.Collections.Generic;
using RENDALOR.Toolbox.CS.Declarations.ToolboxObjectsMetadata;

namespace RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.GetInfo
{
    /// <summary>
    /// Asks for the toolbox objects of the server: its profilers, metabolisms, databases, inventories, metabolite databases,
    /// calculators, QSARs, domains and workflows.
    /// </summary>
    public class SessionGetToolboxObjectsParameters : SessionBasicParameters
    {
    }

    /// <summary>
    /// Answer to <see cref="SessionGetToolboxObjectsParameters"/>.
    /// </summary>
    public class SessionGetToolboxObjectsResult : SessionBasicResult
    {
        public IReadOnlyList<ProfilerToolboxObjectInfo> Profilers { get; set; }

        public IReadOnlyList<MetabolismToolboxObjectInfo> Metabolisms { get; set; }

        public IReadOnlyList<DatabaseToolboxObjectInfo> Databases { get; set; }

        public IReadOnlyList<DatabaseToolboxObjectInfo> Inventories { get; set; }

        public IReadOnlyList<CalculatorToolboxObjectInfo> Calculators { get; set; }

        public IReadOnlyList<QsarToolboxObjectInfo> Qsars { get; set; }

        public global::Toolbox.General.ServerMode ServerMode { get; set; }

        public IReadOnlyList<global::Toolbox.Shared.ToolboxObjectsMetadata.DomainToolboxObjectInfo> Domains { get; set; }

        public IReadOnlyList<WorkflowToolboxObjectInfo> Workflows { get; set; }

        public IReadOnlyList<DatabaseToolboxObjectInfo> MetaboliteDatabases { get; set; }

        /// <summary>
        /// Gets or sets the names of the identifiers (other than CAS numbers and names) that the sources hold.
        /// </summary>
        public IReadOnlyList<string> AdditionalIds { get; set; }
    }
}
