using System.Linq;
using Toolbox.App.Services;
using Toolbox.Infrastructure.Services;
using Toolbox.Modules.Input;
using Toolbox.Tests.Infrastructure;
using Xunit;

namespace Toolbox.Tests.Input
{
    /// <summary>
    /// The IUCLID searches offer the session's sources read from an IUCLID server, as the program's client service gives them.
    /// </summary>
    [Collection(ServiceLocatorCollection.Name)]
    public class InputIuclidSearchTests
    {
        [Fact]
        public void IuclidSearch_OffersOnlyTheSourcesReadFromAnIuclidServer()
        {
            var client = TheProgram.Start();
            // Installed after Start, so GetDBs resolves the client service from this locator.
            Locator.Install().Add<IToolboxClientService>(new ToolboxClientService());
            var database = client.Databases.Single();
            var inventory = client.Inventories.Single();

            // Captions go in and GUIDs come out. The inventory's caption must yield nothing.
            var offered = IUCLIDSearchInit.GetDBs(new[] { database.Caption, inventory.Caption });

            Assert.Equal(new[] { database.Guid }, offered);
        }
    }
}
