using RENDALOR.StructureMap2;
using Toolbox.App;
using Toolbox.Client;
using Toolbox.Client.Declarations;
using Toolbox.Client.Declarations.Remote;
using Xunit;

// the program's IoC container and service locator are process-wide: the tests run one after another
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Toolbox.Tests
{
    /// <summary>
    /// The program's registrations, made by its start's own code (<see cref="Bootstrapper.RegisterClient"/>): the server
    /// stand-in, the one client of its session, the unit families and the SMILES interpreter in the program's IoC container.
    /// </summary>
    internal static class TheProgram
    {
        /// <summary>
        /// Registers a new server and client as the program's start does, and gives the client.
        /// </summary>
        public static ToolboxClient Start()
        {
            // Each call registers a new server and client in the process-wide container.
            Bootstrapper.RegisterClient();
            // The cast holds only while the registration maps IToolboxClient to ToolboxClient.
            return (ToolboxClient)StructureMapContainer.Container.GetInstance<IToolboxClient>();
        }

        /// <summary>
        /// Gets the server stand-in that the last <see cref="Start"/> registered.
        /// </summary>
        public static ToolboxServer.ToolboxServer Server => (ToolboxServer.ToolboxServer)StructureMapContainer.Container.GetInstance<ISessionApi>();
    }
}
