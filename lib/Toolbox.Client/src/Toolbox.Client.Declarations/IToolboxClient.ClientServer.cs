using System.Collections.Generic;
using RENDALOR.Toolbox.CS.Declarations.Session;
using RENDALOR.Toolbox.CS.Declarations.ToolboxObjectsMetadata;
using Toolbox.Shared.ToolboxObjectsMetadata;

namespace Toolbox.Client.Declarations
{
    /// <summary>
    /// What the server API facade (ClientServer) reads of the client: its options and the server's toolbox objects.
    /// </summary>
    public partial interface IToolboxClient
    {
        /// <summary>
        /// Gets the client's options; <see cref="OptionsChanged"/> gives the session those that changed.
        /// </summary>
        ClientOptions ClientOptions { get; }

        IEnumerable<DatabaseToolboxObjectInfo> Databases { get; }

        IEnumerable<DatabaseToolboxObjectInfo> Inventories { get; }

        IEnumerable<CalculatorToolboxObjectInfo> Calculators { get; }

        IEnumerable<QsarToolboxObjectInfo> Qsars { get; }

        IEnumerable<DomainToolboxObjectInfo> Domains { get; }

        IEnumerable<WorkflowToolboxObjectInfo> Workflows { get; }

        /// <summary>
        /// Gets all the toolbox objects of the server.
        /// </summary>
        IEnumerable<ToolboxObjectInfo> ToolboxObjects { get; }

        /// <summary>
        /// Gives the session the client's options after they were changed.
        /// </summary>
        void OptionsChanged();
    }
}
