/*
 * Exposes the server's toolbox object lists, read from _toolboxObjects on each access, and the
 * client options that are sent to the server. OptionsChanged must be called after ClientOptions is
 * edited, because the server only sees the options when they are sent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENDALOR.Toolbox.CS.Declarations.Session;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters;
using RENDALOR.Toolbox.CS.Declarations.ToolboxObjectsMetadata;
using Toolbox.Shared.ToolboxObjectsMetadata;

namespace Toolbox.Client
{
    /// <summary>
    /// The client's options and the server's toolbox objects, as the server API facade (ClientServer) reads them.
    /// </summary>
    public partial class ToolboxClient
    {
        public ClientOptions ClientOptions { get; } = new ClientOptions();

        /// <summary>
        /// A null collection from the server reads as empty, so the concatenation in ToolboxObjects
        /// works without null checks.
        /// </summary>
        public IEnumerable<CalculatorToolboxObjectInfo> Calculators => _toolboxObjects.Value.Calculators ?? Enumerable.Empty<CalculatorToolboxObjectInfo>();

        public IEnumerable<QsarToolboxObjectInfo> Qsars => _toolboxObjects.Value.Qsars ?? Enumerable.Empty<QsarToolboxObjectInfo>();

        public IEnumerable<DomainToolboxObjectInfo> Domains => _toolboxObjects.Value.Domains ?? Enumerable.Empty<DomainToolboxObjectInfo>();

        public IEnumerable<WorkflowToolboxObjectInfo> Workflows => _toolboxObjects.Value.Workflows ?? Enumerable.Empty<WorkflowToolboxObjectInfo>();

        /// <summary>
        /// Order: profilers, metabolisms, databases and inventories first, then calculators, QSARs,
        /// domains and workflows.
        /// </summary>
        public IEnumerable<ToolboxObjectInfo> ToolboxObjects =>
            Profilers.Concat<ToolboxObjectInfo>(Metabolisms).Concat(Databases).Concat(Inventories)
                .Concat(Calculators).Concat(Qsars).Concat(Domains).Concat(Workflows);

        public void OptionsChanged()
        {
            // Sends the whole options object and throws with the server's message when the server
            // refuses it.
            var result = _sessionApi.ExecuteSessionMethod<SessionSetOptionsParameters, SessionSetOptionsResult>(new SessionSetOptionsParameters(ClientOptions));
            if (!result.Success)
            {
                throw new InvalidOperationException(result.ErrorMessage);
            }
        }
    }
}
