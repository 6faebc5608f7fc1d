using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using RENDALOR.StructureMap2;
using RENDALOR.Toolbox.CS.Declarations.Session;
using RENDALOR.Toolbox.CS.Declarations.Target;
using RENDALOR.Toolbox.CS.Declarations.ToolboxObjectsMetadata;
using Toolbox.Client.Declarations;
using Toolbox.General.Substance.Id;
using Toolbox.Infrastructure.Declarations;
using Toolbox.Infrastructure.Services;

namespace Toolbox.App.Services
{
    /// <summary>
    /// The modules' way to the program's one client (the one the bootstrapper registered in the IoC container)
    /// and the names of the toolbox objects of its session.
    /// </summary>
    [Export(typeof(IToolboxClientService))]
    public class ToolboxClientService : IToolboxClientService
    {
        /// <summary>
        /// The client is resolved once, when MEF creates this service. The container must already
        /// hold an IToolboxClient by then.
        /// </summary>
        private readonly IToolboxClient client = StructureMapContainer.Container.GetInstance<IToolboxClient>();

        public IToolboxClient Client => this.client;

        /// <summary>
        /// Gets a value indicating whether the server is lost: never, as the server stand-in runs in process.
        /// </summary>
        public bool ServerLost => false;

        /// <summary>
        /// Captions are read from the client each time the sequence is enumerated.
        /// </summary>
        public IEnumerable<string> Profilers => this.client.Profilers.Select(p => p.Caption);

        public IEnumerable<string> Metabolisms => this.client.Metabolisms.Select(m => m.Caption);

        public IEnumerable<string> Databases => this.client.Databases.Select(d => d.Caption);

        public IEnumerable<string> Inventories => this.client.Inventories.Select(i => i.Caption);

        public IEnumerable<string> Calculators => this.client.Calculators.Select(c => c.Caption);

        public IEnumerable<string> Qsars => this.client.Qsars.Select(q => q.Caption);

        public IEnumerable<string> MetaboliteDabases => this.client.MetaboliteDatabases.Select(m => m.Caption);

        /// <summary>
        /// Gets the identifiers that chemicals can be searched by, with no value yet.
        /// </summary>
        public IEnumerable<IdRecord> AdditionalIds => this.client.AdditionalIds.Select(name => new StringId(name, string.Empty));

        /// <summary>
        /// The object of the session named <paramref name="name"/> that is a <paramref name="objectType"/>, or null.
        /// </summary>
        public ToolboxObjectInfo GetObjectByName(string name, Type objectType)
        {
            // Metabolite databases are searched after the other objects. When captions repeat, the
            // first of the right type wins.
            return this.client.ToolboxObjects.Concat(this.client.MetaboliteDatabases)
                .FirstOrDefault(o => o.Caption == name && objectType.IsInstanceOfType(o));
        }

        /// <summary>
        /// These members throw NotSupportedException on every call.
        /// </summary>
        public bool ConfirmOperationWithoutCache() => throw NotYet(nameof(ConfirmOperationWithoutCache));

        public void EnterCriticalOperation(bool enter) => throw NotYet(nameof(EnterCriticalOperation));

        public IStructureInfoQuery For(IChemicalId chemical) => throw NotYet(nameof(For));

        public IStructureInfoQuery For(ToolboxUiState state) => throw NotYet(nameof(For));

        public void UpdateGeneralOptions(GeneralOptions options) => throw NotYet(nameof(UpdateGeneralOptions));

        /// <summary>
        /// A member whose session call the client does not make.
        /// </summary>
        private static NotSupportedException NotYet(string member)
        {
            return new NotSupportedException($"IToolboxClientService.{member}: the Toolbox client has no session call for it yet.");
        }
    }
}
