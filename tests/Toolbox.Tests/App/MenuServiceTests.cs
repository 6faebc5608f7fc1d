using RENDALOR.Localization;
using Toolbox.App.Menus;
using Xunit;
using MenusLang = Toolbox.Modules.Menus.Properties.Lang;
using ReportLang = Toolbox.Modules.Report.Properties.Lang;

namespace Toolbox.Tests.App
{
    /// <summary>
    /// The menu service runs an action by the header of the menu item that carries it. Its other rules (gathering the
    /// providers, ordering them, finding the item) work on WPF menu items, which cannot be made here: they are checked by reading.
    /// </summary>
    public class MenuServiceTests
    {
        /// <summary>
        /// The Report tab's export buttons (ReportModuleController.InvokeDataMatrixMenuAction) name the Menus module's items
        /// (MP_DM_Tree_ExportCasList, MP_DM_Tree_ExportRow, MP_LIST_Export) in their own texts.
        /// </summary>
        [Fact]
        public void ExportsTheReportTabInvokes_FindTheMenusModulesItems()
        {
            // The Report tab's texts differ from the Menus module's headers, and HeaderOf maps one
            // to the other.
            Assert.Equal(MenusLang.ResourceManager.Translate("MenuItem.ExportCASList"), MenuActionNames.HeaderOf(ReportLang.ResourceManager.Translate("CASListExport")));
            Assert.Equal(MenusLang.ResourceManager.Translate("ExportDataMatrix"), MenuActionNames.HeaderOf(ReportLang.ResourceManager.Translate("DataMatrixExport")));
            // A text that names no Menus item comes back unchanged.
            Assert.Equal("SDF", MenuActionNames.HeaderOf("SDF"));
        }
    }
}
