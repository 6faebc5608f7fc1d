using System.ComponentModel.Composition;
using Prism.Commands;
using Prism.Mef.Modularity;
using Prism.Modularity;
using Toolbox.App.Shell;
using Toolbox.Infrastructure;
using Toolbox.Infrastructure.Declarations;
using Toolbox.Infrastructure.Ribbon;
using Toolbox.Infrastructure.Services;

namespace Toolbox.App.GapFilling
{
    /// <summary>
    /// The Data Gap Filling tab: its button starts a gap filling session on the data matrix's selected cell, shown in the
    /// gap filling region below the data matrix. The tab comes after the Input and Report tabs, and the module after the
    /// Input module, so that the program opens on the Input tab.
    /// </summary>
    [Module(ModuleName = "GapFillingModule")]
    [ModuleExport(typeof(GapFillingModule), DependsOnModuleNames = new[] { "IntegrationModule", "InputModule" })]
    public class GapFillingModule : ToolboxModule
    {
        [Import]
        public IToolboxSplashScreenService ToolboxSplashScreenService { get; set; }

        [Import]
        public IModuleIntegrationService ModuleIntegrationService { get; set; }

        [Import]
        public IShell Shell { get; set; }

        [Import]
        public IMainDataMatrix DataMatrix { get; set; }

        [Import]
        public IGapFillingControlManipulator Manipulator { get; set; }

        public override void InitializeOverride()
        {
            ToolboxSplashScreenService.NotifyLoadingModule("Data Gap Filling");

            var host = (GapFillingHost)Manipulator;
            host.Region = ((ShellWindow)Shell).ToolboxDataGapFillingRegion;

            // after the Input (100) and Report (95) tabs
            var tab = ModuleIntegrationService.Ribbon.AddTab("Data Gap Filling", RibbonTabType.GapFilling, priority: 90);
            host.SetTab(tab);
            tab.AddGroup("Gap filling").AddButton(new RibbonItemDescriptor
            {
                Name = "Start gap filling",
                Command = new DelegateCommand(async () => await host.StartAsync(DataMatrix.SelectedCell)),
                HelpTopic = "D54_Data_Gap_Filling.html"
            });
        }
    }
}
