/*
 * Writes the CAS number of every chemical in the tree cell's list to a text file the user picks,
 * with one number per line under a header line. The command is enabled whenever the list exists.
 * An empty list produces an information message instead of a file. Nothing is written if the save
 * dialog is cancelled.
 */
#region using

using RENDALOR.Localization;
using RENDALOR.UI.WPF.Tools.Commands;
using RENDALOR.Tools.IDNumbers;
using RENDALOR.Toolbox.CS.Declarations.Substance;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Toolbox.Client.Declarations;
using Toolbox.Client.Declarations.DataStructures;
using Toolbox.Docking.Client.Services;
using Toolbox.Infrastructure;
using Toolbox.Infrastructure.MenuContexts;
using Toolbox.Infrastructure.Services;
using Toolbox.Modules.DataMatrix;

#endregion

namespace Toolbox.Modules.Menus.DataMatrixMenus
{
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof(IMenuItemsProvider<DM_TreeCellContext>))]
    public class MP_DM_Tree_ExportCasList : IMenuItemsProvider<DM_TreeCellContext>
    {
        #region Constructor

        #endregion

        #region Events

        #endregion

        #region Instance Methods

        private void ExportCasList()
        {
            // A list with no entries stops here, so the save dialog never appears.
            if (Context.List == null || !Context.List.Any())
            {
                String message = Properties.Lang.ResourceManager.Translate("Message.NoChemicalsExport");
                String header = Properties.Lang.ResourceManager.Translate("Message.Information");

                this.DialogService.ShowMessage(message, header);

                return;
            }

            String fileName;
            // The chosen path comes back through fileName only when SaveFile returns true.
            if (this.DialogService.SaveFile("CAS list", ".txt", out fileName, "Text files |*.txt", "Export CAS list"))
            {
                // The header goes first, so a list of n chemicals gives n+1 lines.
                List<String> casOnly = new List<String> { "CAS#" };

                foreach (ChemicalRef chemicalRef in Context.List)
                {
                    // Each reference is wrapped with its list so the list's CAS producer can
                    // resolve it; output order follows the list's enumeration.
                    CasNumber cas = Context.List.CasProducer.GatCasNumber(new Chemical(Context.List, chemicalRef));
                    casOnly.Add(cas.ToString());
                }

                // File.WriteAllLines replaces any existing file at that path.
                File.WriteAllLines(fileName, casOnly);

                String message = Properties.Lang.ResourceManager.Translate("Message.FileSavedSuccess");
                String header = Properties.Lang.ResourceManager.Translate("Message.Information");

                this.DialogService.ShowMessage(message, header);
            }
        }

        private Boolean CanExportCasList()
        {
            // The null-conditional operator gives false when Context itself is null.
            return Context?.List != null;
        }

        #endregion

        #region Properties

        [Import]
        public IDialogService DialogService { get; set; }

        public DM_TreeCellContext Context { get; set; }

        public Int32 Order => 1;

        public IEnumerable<Object> MenuItems
        {
            get
            {
                // A new item and command are built on every read of the property.
                List<Object> items = new List<Object>();

                MenuItem item = new MenuItem { Header = Properties.Lang.ResourceManager.Translate("MenuItem.ExportCASList"), Command = new ActionCommand(ExportCasList, CanExportCasList), Icon = MenuItemsIconProvider.GetMenuItemIcon("Export CAS list") };

                items.Add(item);

                return items;
            }
        }

        #endregion
    }
}
