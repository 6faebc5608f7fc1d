using System;
using System.Linq;
using System.Threading;
using ClientServer;
using ClientServer.Server;
using Lamar;
using RENDALOR.StructureMap2;
using RENDALOR.UoM;
using RENDALOR.UoM.Interfaces;
using Toolbox.Client;
using Toolbox.Client.Declarations;
using Toolbox.Client.Declarations.Remote;
using Toolbox.General;
using Toolbox.General.Server;
using Xunit;

namespace Toolbox.Tests.ClientServer
{
    /// <summary>
    /// The server API facade over the program's client and the Toolbox server stand-in, registered in the
    /// program's container as its start does; one for the tests of the collection.
    /// </summary>
    public class ClientServerFixture
    {
        public ClientServerFixture()
        {
            var server = new global::ToolboxServer.ToolboxServer();
            var registry = new ServiceRegistry();
            registry.For<IFamilyGroup>().Use(FamilyGroup.Default);
            registry.For<ISessionApi>().Use(server);
            registry.For<IToolboxClient>().Use(new ToolboxClient(server));
            StructureMapContainer.Container.Configure(registry);
            ToolboxClientServer.InitializationDone = true;
            Toolbox = new ToolboxClientServer();
        }

        public ToolboxClientServer Toolbox { get; }

        public ICondition Condition { get; } = new TaskCondition(StereoMode.AsItIs);

        public CancellationToken Token => CancellationToken.None;

        /// <summary>
        /// The store's chemical of the CAS number
        /// </summary>
        public IChem Chem(int cas) => Toolbox.SearchByCas(Condition, cas, null).Single();

        public static string[] Path(string path) => path.Split('#');
    }

    /// <summary>
    /// The facade's tests share one client and server, and the flag that the program's start sets: one after another.
    /// </summary>
    [CollectionDefinition(Name)]
    public class ClientServerCollection : ICollectionFixture<ClientServerFixture>
    {
        public const string Name = "ClientServer";
    }
}
