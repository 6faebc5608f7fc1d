using System.Linq;
using Lamar;
using RENDALOR.StructureMap2;
using Toolbox.App.Services;
using Toolbox.Client;
using Toolbox.Client.Declarations;
using Toolbox.Infrastructure.Services;
using Toolbox.Modules.Input;
using Toolbox.Tests.Infrastructure;
using Xunit;

namespace Toolbox.Tests.Input
{
    /// <summary>
    /// The IUCLID searches offer the session's sources read from an IUCLID server, as the program's client service gives them
    /// </summary>
    [Collection(ServiceLocatorCollection.Name)]
    public class InputIuclidSearchTests
    {
        [Fact]
        public void IuclidSearch_OffersOnlyTheSourcesReadFromAnIuclidServer()
        {
            if (StructureMapContainer.Container.TryGetInstance<IToolboxClient>() == null)
            {
                var registry = new ServiceRegistry();
                registry.For<IToolboxClient>().Use(new ToolboxClient(new ToolboxServer.ToolboxServer()));
                StructureMapContainer.Container.Configure(registry);
            }
            var clientService = new ToolboxClientService();
            Locator.Install().Add<IToolboxClientService>(clientService);
            var database = clientService.Client.Databases.Single();
            var inventory = clientService.Client.Inventories.Single();

            var offered = IUCLIDSearchInit.GetDBs(new[] { database.Caption, inventory.Caption });

            Assert.Equal(new[] { database.Guid }, offered);
        }
    }
}
