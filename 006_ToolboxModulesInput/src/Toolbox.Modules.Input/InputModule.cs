/*
 * Registers the Input module with Prism through MEF, declared as depending on IntegrationModule in
 * both ModuleExport's DependsOnModuleNames and the ModuleDependency attribute. All work happens in
 * InitializeOverride, which reads the five imported properties to build the module's part of the
 * shell. In order, it shows a splash message, adds a StructureMap registry, and registers Ctrl+F3
 * for query search. It then creates an Input ribbon tab with six groups, adds Undo, Redo and About
 * buttons to the ribbon's extra panels, and puts a document tree pane in the left panel. Every
 * ribbon command comes from the imported InputModuleController; this class only wires those
 * commands to descriptors carrying localized text keys, artwork ids, help topics and hot keys.
 */
namespace Toolbox.Modules.Input
{
    using System.Collections.Generic;
    using System.ComponentModel.Composition;

    using System.Windows;
    using System.Windows.Input;
    using RENDALOR.Localization;
    using Prism.Modularity;
    using Prism.Mef.Modularity;
    using Toolbox.Infrastructure;
    using Toolbox.Infrastructure.Ribbon;
    using Toolbox.Infrastructure.Services;
    using Toolbox.Infrastructure.SidePanel;
    using Toolbox.Infrastructure.Views;
    using Toolbox.Modules.Input.Properties;

    /// <summary>
    /// Input Module.
    /// </summary>
    [Module(ModuleName = "InputModule"), ModuleExport(typeof(InputModule), DependsOnModuleNames = new string[] { "IntegrationModule" }),
        ModuleDependency("IntegrationModule")]
    public class InputModule : ToolboxModule
    {
        /// <summary>
        /// Gets or sets the module integration service.
        /// </summary>
        /// <value>Module integration service.</value>
        [Import]
        public IModuleIntegrationService ModuleIntegrationService { get; set; }

        /// <summary>
        /// Gets or sets the keyboard shortcuts service.
        /// </summary>
        /// <value>Keyboard shortcuts service.</value>
        [Import]
        public IKeyboardShortcutsService KeyboardShortcutsService { get; set; }

        /// <summary>
        /// Gets or sets the document tree view.
        /// </summary>
        /// <value>Document tree view.</value>
        [Import]
        public IDocumentTree DocumentTreeView { get; set; }

        /// <summary>
        /// Gets or sets the controller.
        /// </summary>
        /// <value>Controller.</value>
        [Import]
        public InputModuleController Controller { get; set; }

        /// <summary>
        /// Gets or sets the toolbox splash screen service.
        /// </summary>
        /// <value>Toolbox splash screen service.</value>
        [Import]
        public IToolboxSplashScreenService ToolboxSplashScreenService { get; set; }

        /// <summary>
        /// Initializes the module.
        /// </summary>
        public override void InitializeOverride()
        {
            // Reports progress on the splash screen before any other setup, with the text looked
            // up by the key Message.InputModule through Lang.ResourceManager.Translate. The method
            // has no null checks, so every [Import] property must already be filled when it runs,
            // or a NullReferenceException is thrown here or further down.
            this.ToolboxSplashScreenService.Notify(Lang.ResourceManager.Translate("Message.InputModule"));
            // Adds the module's service registrations to the static StructureMap container, which
            // is separate from the MEF container that filled the [Import] properties. It runs
            // before the ribbon items below are created, so those registrations are already in
            // place by the time any of this module's buttons exist.
            RENDALOR.StructureMap2.StructureMapContainer.Container.Configure(new RegistryDSL.InputModuleServiceRegistry());

            // --- Register shortcuts ---
                        this.KeyboardShortcutsService.RegisterShortcut(this.Controller.QuerySearchCommand, Key.F3, ModifierKeys.Control);

            // --- Input Tab Setup ---
            IRibbonTab input = this.ModuleIntegrationService.Ribbon.AddTab(new DynamicString("Ribbon.Tab.Input", Lang.ResourceManager), RibbonTabType.DocumentDomain, "ToolboxIconInput", 100);

            // Undo & Redo
            IRibbonExtraPanels extraPanelButtonGroup = this.ModuleIntegrationService.Ribbon.ExtraPanels;
            // The Input tab created just above is of type RibbonTabType.DocumentDomain with
            // artwork ToolboxIconInput, and every group below is added to it through the local
            // variable input. Undo and Redo, in contrast, go to Ribbon.ExtraPanels, which is
            // reached through the ribbon itself rather than the tab. Each call passes a controller
            // command, an identifier, null, a name key and a tooltip key.
            extraPanelButtonGroup.AddActionButton(this.Controller.UndoCommand, "Undo", null, new DynamicString("ActionButton.Undo", Lang.ResourceManager), new DynamicString("ActionButton.Undo.Tooltip", Lang.ResourceManager));
            // Redo follows the same argument pattern as Undo, with its own controller command and
            // the ActionButton.Redo keys.
            extraPanelButtonGroup.AddActionButton(this.Controller.RedoCommand, "Redo", null, new DynamicString("ActionButton.Redo", Lang.ResourceManager), new DynamicString("ActionButton.Redo.Tooltip", Lang.ResourceManager));

            // About differs from Undo and Redo in its arguments. The DynamicString built from
            // ActionButton.About.Tooltip takes the fourth position, which the two calls above fill
            // with their plain name key. The fifth argument is null, where they pass a tooltip
            // key.
            extraPanelButtonGroup.AddActionButton(this.Controller.AboutCommand, "About", null, new DynamicString("ActionButton.About.Tooltip", Lang.ResourceManager), null);

            // Input Document Group
            IRibbonGroup documentGroup = input.AddGroup(new DynamicString("Ribbon.Tab.Input.Group.Document", Lang.ResourceManager));
            // Document group: New, Open, Close and Save, all sharing the help topic
            // D_1_Input.html. New binds Ctrl+N through HotKey plus Modifier and sets no
            // CommandApartment, like Open, whereas Close and Save set SerialExclusiveGet. The
            // tooltip is built by TooltipHelper.CreateToolTip from a header key and a body key
            // resolved against Lang.ResourceManager, a pattern repeated for nearly every
            // descriptor in this method.
            documentGroup.AddButton(new RibbonItemDescriptor()
            {
                Name = new DynamicString("Ribbon.Tab.Input.Group.Document.Button.New", Lang.ResourceManager),
                Command = this.Controller.NewDocumentCommand,
                HotKey = Key.N,
                Modifier = ModifierKeys.Control,
                ArtworkId = "InputDocumentNew",
                HelpTopic = "D_1_Input.html",
                Tooltip = TooltipHelper.CreateToolTip(
                    "Ribbon.Tab.Input.Group.Document.Button.New.ToolTip.Header",
                    "Ribbon.Tab.Input.Group.Document.Button.New.ToolTip.Body",
                    Lang.ResourceManager)
            });

            // Open mirrors New, with Ctrl+O and its own artwork and tooltip keys. When adding a
            // hot key, check the ones already set in this method: Ctrl+N, Ctrl+O and Ctrl+S here,
            // F3 to F8 further down, and Ctrl+F3 registered through the shortcut service.
            documentGroup.AddButton(new RibbonItemDescriptor()
            {
                Name = new DynamicString("Ribbon.Tab.Input.Group.Document.Button.Open", Lang.ResourceManager),
                Command = this.Controller.OpenDocumentCommand,
                HotKey = Key.O,
                Modifier = ModifierKeys.Control,
                ArtworkId = "InputDocumentOpen",
                HelpTopic = "D_1_Input.html",
                Tooltip = TooltipHelper.CreateToolTip(
                    "Ribbon.Tab.Input.Group.Document.Button.Open.ToolTip.Header",
                    "Ribbon.Tab.Input.Group.Document.Button.Open.ToolTip.Body",
                    Lang.ResourceManager)
            });

            // Close is the only button in the Document group with no HotKey or Modifier. It uses
            // CommandApartment.SerialExclusiveGet, a value shared with Save and with no other
            // descriptor in this method.
            documentGroup.AddButton(new RibbonItemDescriptor()
            {
                Name = new DynamicString("Ribbon.Tab.Input.Group.Document.Button.Close", Lang.ResourceManager),
                Command = this.Controller.CloseDocumentCommand,
                CommandApartment = CommandApartment.SerialExclusiveGet,
                ArtworkId = "InputDocumentClose",
                HelpTopic = "D_1_Input.html",
                Tooltip = TooltipHelper.CreateToolTip(
                    "Ribbon.Tab.Input.Group.Document.Button.Close.ToolTip.Header",
                    "Ribbon.Tab.Input.Group.Document.Button.Close.ToolTip.Body",
                    Lang.ResourceManager)
            });

            // Save combines SerialExclusiveGet with the Ctrl+S hot key. As with New and Open, the
            // Modifier field is what makes the binding Ctrl+S rather than plain S.
            documentGroup.AddButton(new RibbonItemDescriptor()
            {
                Name = new DynamicString("Ribbon.Tab.Input.Group.Document.Button.Save", Lang.ResourceManager),
                Command = this.Controller.SaveDocumentCommand,
                CommandApartment = CommandApartment.SerialExclusiveGet,
                HotKey = Key.S,
                Modifier = ModifierKeys.Control,
                ArtworkId = "InputDocumentSave",
                HelpTopic = "D_1_Input.html",
                Tooltip = TooltipHelper.CreateToolTip(
                    "Ribbon.Tab.Input.Group.Document.Button.Save.ToolTip.Header",
                    "Ribbon.Tab.Input.Group.Document.Button.Save.ToolTip.Body",
                    Lang.ResourceManager)
            });

            // Single Chemical Group
            IRibbonGroup singleChemicalGroup = input.AddGroup(new DynamicString("Ribbon.Tab.Input.Group.SingleChemical", Lang.ResourceManager));
            // Single Chemical group. The CAS# button is the only item whose Name comes from an
            // explicit cast of a string literal to DynamicString rather than from a resource key
            // and Lang.ResourceManager. It binds F4 with no Modifier and carries InvokeName
            // ToolboxConstants.IC_SearchByCAS. InvokeName is set on eight descriptors in this
            // method: CAS, name and structure, the four select-from sources other than last used,
            // and target endpoint. It is left unset on all the rest.
            singleChemicalGroup.AddButton(new RibbonItemDescriptor()
            {
                Name = (DynamicString)"CAS#",
                Command = this.Controller.SearchByCASCommand,
                CommandApartment = CommandApartment.Exclusive,
                HotKey = Key.F4,
                InvokeName = ToolboxConstants.IC_SearchByCAS,
                ArtworkId = "InputSingleCas",
                HelpTopic = "D_1_1_1_Entering_a_chemical_by_CAS.html",
                Tooltip = TooltipHelper.CreateToolTip(
                    "Ribbon.Tab.Input.Group.SingleChemical.Button.SearchByCAS.ToolTip.Header",
                    "Ribbon.Tab.Input.Group.SingleChemical.Button.SearchByCAS.ToolTip.Body",
                    Lang.ResourceManager)
            });

            // Search by name follows the CAS button's layout with F5 and
            // ToolboxConstants.IC_SearchByName. Like the CAS button, it uses
            // CommandApartment.Exclusive, the value set on most descriptors in this method (16 of
            // 28).
            singleChemicalGroup.AddButton(new RibbonItemDescriptor()
            {
                Name = new DynamicString("Ribbon.Tab.Input.Group.SingleChemical.Button.SearchByName", Lang.ResourceManager),
                Command = this.Controller.SearchByNameCommand,
                CommandApartment = CommandApartment.Exclusive,
                HotKey = Key.F5,
                InvokeName = ToolboxConstants.IC_SearchByName,
                ArtworkId = "InputSingleName",
                HelpTopic = "D_1_1_2_Entering_a_chemical_by_chemical_name.html",
                Tooltip = TooltipHelper.CreateToolTip(
                    "Ribbon.Tab.Input.Group.SingleChemical.Button.SearchByName.ToolTip.Header",
                    "Ribbon.Tab.Input.Group.SingleChemical.Button.SearchByName.ToolTip.Body",
                    Lang.ResourceManager)
            });

            // Search by structure completes the F4, F5, F6 run across the three search buttons,
            // with ToolboxConstants.IC_SearchByStructure as its InvokeName.
            singleChemicalGroup.AddButton(new RibbonItemDescriptor()
            {
                Name = new DynamicString("Ribbon.Tab.Input.Group.SingleChemical.Button.SearchByStructure", Lang.ResourceManager),
                Command = this.Controller.SearchByStructureCommand,
                CommandApartment = CommandApartment.Exclusive,
                HotKey = Key.F6,
                InvokeName = ToolboxConstants.IC_SearchByStructure,
                ArtworkId = "InputSingleStructure",
                HelpTopic = "D_1_1_3_Entering_a_chemical_by_structure.html",
                Tooltip = TooltipHelper.CreateToolTip(
                    "Ribbon.Tab.Input.Group.SingleChemical.Button.SearchByStructure.ToolTip.Header",
                    "Ribbon.Tab.Input.Group.SingleChemical.Button.SearchByStructure.ToolTip.Body",
                    Lang.ResourceManager)
            });

            // The composition button is named with the SearchByComposition keys but binds
            // Controller.InputMixtureCommand. It sets no hot key and no InvokeName, and its help
            // topic Entering_Chemical_Composition.html has no D-number prefix, unlike the three
            // buttons before it.
            singleChemicalGroup.AddButton(new RibbonItemDescriptor()
            {
                Name = new DynamicString("Ribbon.Tab.Input.Group.SingleChemical.Button.SearchByComposition", Lang.ResourceManager),
                Command = this.Controller.InputMixtureCommand,
                CommandApartment = CommandApartment.Exclusive,
                ArtworkId = "InputSingleMixture",
                HelpTopic = "Entering_Chemical_Composition.html",
                Tooltip = TooltipHelper.CreateToolTip(
                    "Ribbon.Tab.Input.Group.SingleChemical.Button.SearchByComposition.ToolTip.Header",
                    "Ribbon.Tab.Input.Group.SingleChemical.Button.SearchByComposition.ToolTip.Body",
                    Lang.ResourceManager)
            });

            // Select drop-down: the first descriptor is the button itself, and the list holds its
            // menu items. The button runs SelectFromLastUsedChemicalsCommand, the same command as
            // the first menu item, so clicking the button and choosing that item both reach one
            // command. The button descriptor sets neither HelpTopic nor Tooltip; only the menu
            // items carry them.
            singleChemicalGroup.AddDropDownButton(
                new RibbonItemDescriptor()
                {
                    Name = new DynamicString("Ribbon.Tab.Input.Group.SingleChemical.Button.Select", Lang.ResourceManager),
                    Command = this.Controller.SelectFromLastUsedChemicalsCommand,
                    CommandApartment = CommandApartment.Exclusive,
                    ArtworkId = "InputSingleSelect"
                },
                new List<RibbonItemDescriptor>()
                        {
                            new RibbonItemDescriptor()
                            {
                                // F7 and F8 are bound on menu items, not on the drop-down button:
                                // F7 on this last-used item, which sets no InvokeName, and F8 on
                                // the database item. The metabolite, inventory and file items have
                                // no hot key. The metabolite item reuses the
                                // InputSingleSelectDatabase artwork of the database item.
                                Name = new DynamicString("Ribbon.Tab.Input.Group.SingleChemical.Button.Select.FromLastUsed", Lang.ResourceManager),
                                Command = this.Controller.SelectFromLastUsedChemicalsCommand,
                                CommandApartment = CommandApartment.Exclusive,
                                HotKey = Key.F7,
                                ArtworkId = "InputSingleSelectLastUsed",
                                HelpTopic = "D214_Entering_A_Chemical_From_The_Last_Used_Chemicals.html",
                                Tooltip = TooltipHelper.CreateToolTip(
                                    "Ribbon.Tab.Input.Group.SingleChemical.Button.FromLastUsed.ToolTip.Header",
                                    "Ribbon.Tab.Input.Group.SingleChemical.Button.FromLastUsed.ToolTip.Body",
                                    Lang.ResourceManager)
                            },
                            new RibbonItemDescriptor()
                            {
                                Name = new DynamicString("Ribbon.Tab.Input.Group.SingleChemical.Button.Select.FromDatabase", Lang.ResourceManager),
                                Command = this.Controller.SelectFromDatabaseCommand,
                                CommandApartment = CommandApartment.Exclusive,
                                HotKey = Key.F8,
                                InvokeName = ToolboxConstants.IC_SelectFromDatabase,
                                ArtworkId = "InputSingleSelectDatabase",
                                HelpTopic = "FromDatabase.html",
                                Tooltip = TooltipHelper.CreateToolTip(
                                    "Ribbon.Tab.Input.Group.SingleChemical.Button.Select.FromDatabase.ToolTip.Header",
                                    "Ribbon.Tab.Input.Group.SingleChemical.Button.Select.FromDatabase.ToolTip.Body",
                                    Lang.ResourceManager)
                            },
                            new RibbonItemDescriptor()
                            {
                                Name = new DynamicString("Ribbon.Tab.Input.Group.SingleChemical.Button.Select.FromMetaboliteDatabase", Lang.ResourceManager),
                                Command = this.Controller.SelectFromMetaboliteDatabaseCommand,
                                CommandApartment = CommandApartment.Exclusive,
                                InvokeName = ToolboxConstants.IC_SelectFromMetaboliteDatabase,
                                ArtworkId = "InputSingleSelectDatabase",
                                HelpTopic = "D117_Entering_A_Chemical_From_Metabolite_Database.html",
                                Tooltip = TooltipHelper.CreateToolTip(
                                    "Ribbon.Tab.Input.Group.SingleChemical.Button.Select.FromMetaboliteDatabase.ToolTip.Header",
                                    "Ribbon.Tab.Input.Group.SingleChemical.Button.Select.FromMetaboliteDatabase.ToolTip.Body",
                                    Lang.ResourceManager)
                            },
                            new RibbonItemDescriptor()
                            {
                                Name = new DynamicString("Ribbon.Tab.Input.Group.SingleChemical.Button.Select.FromInventory", Lang.ResourceManager),
                                Command = this.Controller.SelectFromInventoryCommand,
                                CommandApartment = CommandApartment.Exclusive,
                                InvokeName = ToolboxConstants.IC_SelectFromInventory,
                                ArtworkId = "InputSingleSelectInventory",
                                HelpTopic = "FromInventoryList.html",
                                Tooltip = TooltipHelper.CreateToolTip(
                                    "Ribbon.Tab.Input.Group.SingleChemical.Button.Select.FromInventory.ToolTip.Header",
                                    "Ribbon.Tab.Input.Group.SingleChemical.Button.Select.FromInventory.ToolTip.Body",
                                    Lang.ResourceManager)
                            },
                            new RibbonItemDescriptor()
                            {
                                Name = new DynamicString("Ribbon.Tab.Input.Group.SingleChemical.Button.Select.FromFile", Lang.ResourceManager),
                                Command = this.Controller.SelectFromFileCommand,
                                CommandApartment = CommandApartment.Exclusive,
                                InvokeName = ToolboxConstants.IC_SelectFromFile,
                                ArtworkId = "InputSingleSelectFile",
                                HelpTopic = "FromFile.html",
                                Tooltip = TooltipHelper.CreateToolTip(
                                    "Ribbon.Tab.Input.Group.SingleChemical.Button.Select.FromFile.ToolTip.Header",
                                    "Ribbon.Tab.Input.Group.SingleChemical.Button.Select.FromFile.ToolTip.Body",
                                    Lang.ResourceManager)
                            }
                        });

            // Chem IDs drop-down: the button descriptor and its first menu item carry the same
            // name key, command, artwork, help topic and tooltip keys. Both therefore run
            // SearchByCustomIdCommand. Neither the button nor either of its items sets
            // CommandApartment, HotKey or InvokeName.
            singleChemicalGroup.AddDropDownButton(
                new RibbonItemDescriptor()
                {
                    Name = new DynamicString("Ribbon.Tab.Input.Group.SingleChemical.Button.ChemIDs", Lang.ResourceManager),
                    Command = this.Controller.SearchByCustomIdCommand,
                    ArtworkId = "InputSingleChemIds",
                    HelpTopic = "D119_Entering_A_Chemical_By_Chemical_ID.html",
                    Tooltip = TooltipHelper.CreateToolTip(
                        "Ribbon.Tab.Input.Group.SingleChemical.Button.ChemIDs.ToolTip.Header",
                        "Ribbon.Tab.Input.Group.SingleChemical.Button.ChemIDs.ToolTip.Body",
                        Lang.ResourceManager)
                },
                new List<RibbonItemDescriptor>()
                {
                    new RibbonItemDescriptor()
                    {
                        // Besides this custom-ID item, the list holds an IUCLID item that runs
                        // SearchByIUCLIDIdCommand under its own artwork InputSingleIUCLIDIds. It
                        // shares the D119 help topic, so both items open the same help page.
                        Name = new DynamicString("Ribbon.Tab.Input.Group.SingleChemical.Button.ChemIDs", Lang.ResourceManager),
                        Command = this.Controller.SearchByCustomIdCommand,
                        ArtworkId = "InputSingleChemIds",
                        HelpTopic = "D119_Entering_A_Chemical_By_Chemical_ID.html",
                        Tooltip = TooltipHelper.CreateToolTip(
                            "Ribbon.Tab.Input.Group.SingleChemical.Button.ChemIDs.ToolTip.Header",
                            "Ribbon.Tab.Input.Group.SingleChemical.Button.ChemIDs.ToolTip.Body",
                            Lang.ResourceManager)
                    },
                    new RibbonItemDescriptor()
                    {
                        Name = new DynamicString("Ribbon.Tab.Input.Group.SingleChemical.IUCLID", Lang.ResourceManager),
                        Command = this.Controller.SearchByIUCLIDIdCommand,
                        ArtworkId = "InputSingleIUCLIDIds",
                        HelpTopic = "D119_Entering_A_Chemical_By_Chemical_ID.html",
                        Tooltip = TooltipHelper.CreateToolTip(
                            "Ribbon.Tab.Input.Group.SingleChemical.Button.IUCLID.ToolTip.Header",
                            "Ribbon.Tab.Input.Group.SingleChemical.Button.IUCLID.ToolTip.Body",
                            Lang.ResourceManager)
                    }
                });

            // Chemical List Group
            IRibbonGroup chemicalListGroup = input.AddGroup(new DynamicString("Ribbon.Tab.Input.Group.ChemicalList", Lang.ResourceManager));

            // Chemical List group: three buttons and a drop-down, all with
            // CommandApartment.Exclusive and no hot keys. Database runs OpenDataBaseCommand with
            // help topic FromDatabase1.html. That topic is distinct from FromDatabase.html, which
            // the single-chemical From database item uses.
            chemicalListGroup.AddButton(new RibbonItemDescriptor()
            {
                Name = new DynamicString("Ribbon.Tab.Input.Group.ChemicalList.Button.Database", Lang.ResourceManager),
                Command = this.Controller.OpenDataBaseCommand,
                CommandApartment = CommandApartment.Exclusive,
                ArtworkId = "InputListDatabase",
                HelpTopic = "FromDatabase1.html",
                Tooltip = TooltipHelper.CreateToolTip(
                    "Ribbon.Tab.Input.Group.ChemicalList.Button.Database.ToolTip.Header",
                    "Ribbon.Tab.Input.Group.ChemicalList.Button.Database.ToolTip.Body",
                    Lang.ResourceManager)
            });

            // Metabolite database shares the InputListDatabase artwork with the button above, so
            // the two differ in their text keys, command and help topic rather than in artwork.
            chemicalListGroup.AddButton(new RibbonItemDescriptor()
            {
                Name = new DynamicString("Ribbon.Tab.Input.Group.ChemicalList.Button.MetaboliteDatabase", Lang.ResourceManager),
                Command = this.Controller.OpenMetaboliteDatabaseCommand,
                CommandApartment = CommandApartment.Exclusive,
                ArtworkId = "InputListDatabase",
                HelpTopic = "122_Loading_A_Metabolite_Database.html",
                Tooltip = TooltipHelper.CreateToolTip(
                    "Ribbon.Tab.Input.Group.ChemicalList.Button.MetaboliteDatabase.ToolTip.Header",
                    "Ribbon.Tab.Input.Group.ChemicalList.Button.MetaboliteDatabase.ToolTip.Body",
                    Lang.ResourceManager)
            });

            // Inventory binds OpenInventoryCommand. The Select drop-down's From inventory item
            // binds a different command, SelectFromInventoryCommand, so changing one does not
            // affect the other.
            chemicalListGroup.AddButton(new RibbonItemDescriptor()
            {
                Name = new DynamicString("Ribbon.Tab.Input.Group.ChemicalList.Button.Inventory", Lang.ResourceManager),
                Command = this.Controller.OpenInventoryCommand,
                CommandApartment = CommandApartment.Exclusive,
                ArtworkId = "InputListInventory",
                HelpTopic = "FromInventoryList1.html",
                Tooltip = TooltipHelper.CreateToolTip(
                    "Ribbon.Tab.Input.Group.ChemicalList.Button.Inventory.ToolTip.Header",
                    "Ribbon.Tab.Input.Group.ChemicalList.Button.Inventory.ToolTip.Body",
                    Lang.ResourceManager)
            });

            // List drop-down: the button runs OpenFileCommand, which no menu item repeats, unlike
            // the Select and Chem IDs drop-downs, whose buttons duplicate their first item. The
            // two menu items, last used files and examples, set no HelpTopic, and neither they nor
            // the button set a hot key.
            chemicalListGroup.AddDropDownButton(
                new RibbonItemDescriptor()
                {
                    Name = new DynamicString("Ribbon.Tab.Input.Group.ChemicalList.Button.List", Lang.ResourceManager),
                    Command = this.Controller.OpenFileCommand,
                    CommandApartment = CommandApartment.Exclusive,
                    ArtworkId = "InputListList",
                    HelpTopic = "FromFile1.html",
                    Tooltip = TooltipHelper.CreateToolTip(
                        "Ribbon.Tab.Input.Group.ChemicalList.Button.List.ToolTip.Header",
                        "Ribbon.Tab.Input.Group.ChemicalList.Button.List.ToolTip.Body",
                        Lang.ResourceManager)
                },
                new List<RibbonItemDescriptor>()
                {
                    new RibbonItemDescriptor()
                    {
                        // Both menu items keep CommandApartment.Exclusive like the button. Beyond
                        // their text keys, they differ only in command and artwork id.
                        Name = new DynamicString("Ribbon.Tab.Input.Group.ChemicalList.Button.LastUsedFiles", Lang.ResourceManager),
                        Command = this.Controller.SelectFromLastUsedFilesCommand,
                        CommandApartment = CommandApartment.Exclusive,
                        ArtworkId = "InputListListLastUsed",
                        Tooltip = TooltipHelper.CreateToolTip(
                            "Ribbon.Tab.Input.Group.ChemicalList.Button.LastUsedFiles.ToolTip.Header",
                            "Ribbon.Tab.Input.Group.ChemicalList.Button.LastUsedFiles.ToolTip.Body",
                            Lang.ResourceManager)
                    },
                    new RibbonItemDescriptor()
                    {
                        Name = new DynamicString("Ribbon.Tab.Input.Group.ChemicalList.Button.FromExamples", Lang.ResourceManager),
                        Command = this.Controller.SelectFromExampleFolderCommand,
                        CommandApartment = CommandApartment.Exclusive,
                        ArtworkId = "InputListListExamples",
                        Tooltip = TooltipHelper.CreateToolTip(
                            "Ribbon.Tab.Input.Group.ChemicalList.Button.FromExamples.ToolTip.Header",
                            "Ribbon.Tab.Input.Group.ChemicalList.Button.FromExamples.ToolTip.Body",
                            Lang.ResourceManager)
                    }
                });

            // Search Group
            IRibbonGroup searchGroup = input.AddGroup(new DynamicString("Ribbon.Tab.Input.Group.Search", Lang.ResourceManager));

            // Search group. Substructure runs SearchBySubstructureCommand with the Exclusive
            // apartment, artwork InputSingleStructureSMARTS and help topic SMARTS.html, and sets
            // no hot key or InvokeName.
            searchGroup.AddButton(new RibbonItemDescriptor()
            {
                Name = new DynamicString("Ribbon.Tab.Input.Group.Search.Button.Substructure", Lang.ResourceManager),
                Command = this.Controller.SearchBySubstructureCommand,
                CommandApartment = CommandApartment.Exclusive,
                ArtworkId = "InputSingleStructureSMARTS",
                HelpTopic = "SMARTS.html",
                Tooltip = TooltipHelper.CreateToolTip(
                    "Ribbon.Tab.Input.Group.Search.Button.Substructure.ToolTip.Header",
                    "Ribbon.Tab.Input.Group.Search.Button.Substructure.ToolTip.Body",
                    Lang.ResourceManager)
            });

            // Query search is bound three ways: this button, its F3 HotKey with no Modifier, and
            // the Ctrl+F3 shortcut given to KeyboardShortcutsService at the start of the method.
            // It is the only descriptor with CommandApartment.Any. Each binding names
            // Controller.QuerySearchCommand separately, so a change of command must be made both
            // here and in the RegisterShortcut call.
            searchGroup.AddButton(new RibbonItemDescriptor()
            {
                Name = new DynamicString("Ribbon.Tab.Input.Group.Search.Button.Query", Lang.ResourceManager),
                Command = this.Controller.QuerySearchCommand,
                CommandApartment = CommandApartment.Any,
                HotKey = Key.F3,
                ArtworkId = "InputSingleQuery",
                HelpTopic = "Query_tool.html",
                Tooltip = TooltipHelper.CreateToolTip(
                    "Ribbon.Tab.Input.Group.Search.Button.Query.ToolTip.Header",
                    "Ribbon.Tab.Input.Group.Search.Button.Query.ToolTip.Body",
                    Lang.ResourceManager)
            });

            // IUCLID Group
            IRibbonGroup iuclidGroup = input.AddGroup(new DynamicString("Ribbon.Tab.Input.Group.IUCLID", Lang.ResourceManager));

            // IUCLID group: simple and advanced search both set CommandApartment.None, the only
            // descriptors in this method that do. Both also reuse the InputSingleQuery artwork of
            // the query button.
            iuclidGroup.AddButton(new RibbonItemDescriptor()
            {
                Name = new DynamicString("Ribbon.Tab.Input.Group.IUCLID.Button.Search.Simple", Lang.ResourceManager),
                Command = this.Controller.IUCLIDSimpleSearchCommand,
                CommandApartment = CommandApartment.None,
                ArtworkId = "InputSingleQuery",
                HelpTopic = "D141_Simple_IUCLID_Search.html",
                Tooltip = TooltipHelper.CreateToolTip(
                    "Ribbon.Tab.Input.Group.IUCLID.Button.Search.Simple.ToolTip.Header",
                    "Ribbon.Tab.Input.Group.IUCLID.Button.Search.Simple.ToolTip.Body",
                    Lang.ResourceManager)
            });

            // The advanced button's tooltip keys contain the segment Search.Simple.Advanced,
            // whereas its name key uses Search.Advanced. Resources for this tooltip are therefore
            // looked up under the Search.Simple.Advanced form.
            iuclidGroup.AddButton(new RibbonItemDescriptor()
            {
                Name = new DynamicString("Ribbon.Tab.Input.Group.IUCLID.Button.Search.Advanced", Lang.ResourceManager),
                Command = this.Controller.IUCLIDAdvancedSearchCommand,
                CommandApartment = CommandApartment.None,
                ArtworkId = "InputSingleQuery",
                HelpTopic = "D142_Advance_IUCLID_Search.html",
                Tooltip = TooltipHelper.CreateToolTip(
                    "Ribbon.Tab.Input.Group.IUCLID.Button.Search.Simple.Advanced.ToolTip.Header",
                    "Ribbon.Tab.Input.Group.IUCLID.Button.Search.Simple.Advanced.ToolTip.Body",
                    Lang.ResourceManager)
            });

            // Target Endpoint Group
            IRibbonGroup targetEndpointGroup = input.AddGroup(new DynamicString("Ribbon.Tab.Input.Group.TargetEndpoint", Lang.ResourceManager));

            // Target Endpoint group holds a single button, the only one with
            // CommandApartment.ExclusiveConfirmed. It carries InvokeName
            // ToolboxConstants.IC_SelectTargetEndpoint and has no hot key.
            targetEndpointGroup.AddButton(new RibbonItemDescriptor()
            {
                Name = new DynamicString("Ribbon.Tab.Input.Group.TargetEndpoint.Button.Define", Lang.ResourceManager),
                Command = this.Controller.SelectTargetEndpointCommand,
                CommandApartment = CommandApartment.ExclusiveConfirmed,
                InvokeName = ToolboxConstants.IC_SelectTargetEndpoint,
                ArtworkId = "InputTargetEndpointDefine",
                HelpTopic = "D14_Define_Target_Endpoint.html",
                Tooltip = TooltipHelper.CreateToolTip(
                    "Ribbon.Tab.Input.Group.TargetEndpoint.Button.Define.ToolTip.Header",
                    "Ribbon.Tab.Input.Group.TargetEndpoint.Button.Define.ToolTip.Body",
                    Lang.ResourceManager)
            });

            // --- Left Panel ---
                        IPaneItem documentTreeViewItem = this.ModuleIntegrationService.LeftPanel.AddPane(input).AddView(new DynamicString("Pane.Documents.Title", Lang.ResourceManager), this.DocumentTreeView as FrameworkElement, true);
            // The document tree goes into a left-panel pane tied to the Input tab through
            // AddPane(input). The imported DocumentTreeView is passed with an as-cast, so an
            // implementation that is not a FrameworkElement arrives as null. The resulting item is
            // then added to LeftPanel.SharedItems; this has to follow AddView, because the item
            // only exists once that call returns.
            this.ModuleIntegrationService.LeftPanel.SharedItems.Add(documentTreeViewItem);
        }
    }
}
