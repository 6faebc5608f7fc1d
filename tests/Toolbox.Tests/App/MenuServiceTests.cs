using Toolbox.App.Menus;
using Xunit;

namespace Toolbox.Tests.App
{
    /// <summary>
    /// The menu service runs an action by the header of the menu item that carries it. Its other rules (gathering the
    /// providers, ordering them, finding the item) work on WPF menu items, which cannot be made here: they are checked by reading.
    /// </summary>
    public class MenuServiceTests
    {
        [Fact]
        public void ActionsTheReportModuleInvokes_NameTheMenusModulesItems()
        {
            Assert.Equal("Export CASRN list", MenuActionNames.HeaderOf("CAS List export"));
            Assert.Equal("Exporting data matrix", MenuActionNames.HeaderOf("Data Matrix"));
            Assert.Equal("SDF", MenuActionNames.HeaderOf("SDF"));
        }
    }
}
