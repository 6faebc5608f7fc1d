/*
 * Registers the report features in the host shell when the module initializes. It tells the splash
 * screen that the module is loading, then adds a ribbon tab with two groups. The reports group
 * gets four buttons and the export group gets four buttons, and every button is bound to a command
 * taken from the imported controller. Last, it adds a pane to the left panel, tied to the new tab,
 * and gives the controller a hidden view item from that pane. Each step reads an imported
 * property, so all three imports must be set by composition before InitializeOverride runs; a
 * missing one gives a null reference.
 */
using Prism.Modularity;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel.Composition;
using Toolbox.Infrastructure;
using Toolbox.Infrastructure.Ribbon;
using Toolbox.Infrastructure.SidePanel;
using Prism.Mef.Modularity;
using Toolbox.Infrastructure.Services;
using RENDALOR.Localization;
using Toolbox.Modules.Report.Properties;

namespace Toolbox.Modules.Report
{
    /// <summary>
    /// The module name and the MEF module export make this class discoverable and loadable as a
    /// Prism module named ReportModule.
    /// </summary>
    [Module(ModuleName = "ReportModule")]
    [ModuleExport(typeof(ReportModule))]
    public class ReportModule : ToolboxModule
    {
        /// <summary>
        /// Importing Business and Presentation Interfaces.
        /// </summary>
        [Import] public IToolboxSplashScreenService ToolboxSplashScreenService { get; set; }
        /// <summary>
        /// Gives access to the shell's ribbon and left panel, which are the only integration points
        /// this module uses.
        /// </summary>
        [Import] public IModuleIntegrationService ModuleIntegrationService { get; set; }
        
        /// <summary>
        /// The controller owns every command bound below and receives the pane view item, so it is
        /// the shared state between the ribbon and the side panel.
        /// </summary>
        [Import] public ReportModuleController Controller { get; set; }

        /// <summary>
        /// The order matters: the tab is created first because the groups and the left pane are
        /// both attached to it.
        /// </summary>
        public override void InitializeOverride()
        {
            // The module reports under the fixed label "Report" before any UI is built.
            ToolboxSplashScreenService.NotifyLoadingModule("Report");

            /// Ribbon report.
            IRibbonTab ribbonTab = ModuleIntegrationService.Ribbon.AddTab(new DynamicString("Ribbon.Tab.Report", Lang.ResourceManager),
                                                           RibbonTabType.Right,
                                                           ArtworkId: "ToolboxIconReport",
                                                           Position: ToolboxConstants.RibbonTabReportPriority);
            ///Group reports
            IRibbonGroup ribbonGroupPrediction = ribbonTab.AddGroup(new DynamicString("Ribbon.Tab.Report.Group.Reports", Lang.ResourceManager));
            // Labels, tooltips and the group title are resource keys resolved through
            // Lang.ResourceManager rather than literal text.
            ribbonGroupPrediction.AddButton(new RibbonItemDescriptor()
            {
                Name = new DynamicString("Ribbon.Report.Group.Reports.Button.Create",
                    Lang.ResourceManager),
                Command = Controller.CreatePredictionReportCommand,
                CommandApartment = CommandApartment.PresentationIndependent,
                ArtworkId = "ReportReportsCreate", HelpTopic = "D61_Prediction_Report.html",
                Tooltip = TooltipHelper.CreateToolTip("Ribbon.Report.Button.Create.ToolTip.Header", "Ribbon.Report.Button.Create.ToolTip.Body", Lang.ResourceManager)
            });
            
            ribbonGroupPrediction.AddButton(new RibbonItemDescriptor()
            {
                Name = new DynamicString("Ribbon.Report.Group.Reports.Button.DataMatrix", Lang.ResourceManager),
                Command = Controller.ExportDataMatrixCommand,
                CommandApartment = CommandApartment.PresentationIndependent,
                ArtworkId = "ReportDataMatrixCreate",
                HelpTopic = "D62_Data_Matrix_Report.html",
                Tooltip =  TooltipHelper.CreateToolTip("Ribbon.Report.DataMatrix.ToolTip.Header", "Ribbon.Report.DataMatrix.ToolTip.Body", Lang.ResourceManager)
            });

            ribbonGroupPrediction.AddButton(new RibbonItemDescriptor()
            {
                Name = new DynamicString("Ribbon.Report.Group.Reports.Button.Category", Lang.ResourceManager),
                Command = Controller.CreateChemicalCategoryReportCommand,
                CommandApartment = CommandApartment.PresentationIndependent,
                ArtworkId = "ReportDataMatrixCreate",
                HelpTopic = "D63_Category_Report.html",
                Tooltip = TooltipHelper.CreateToolTip("Ribbon.Report.CCRF.ToolTip.Header", "Ribbon.Report.CCRF.ToolTip.Body", Lang.ResourceManager)
            });

            // The QMRF button is the only one in this module marked PresentationDependent; every
            // other button uses PresentationIndependent.
            ribbonGroupPrediction.AddButton(new RibbonItemDescriptor()
            {
                Name = new DynamicString("Ribbon.Report.Group.Reports.Button.QMRF", Lang.ResourceManager),
                Command = Controller.CreateQmrfReportCommand,
                CommandApartment = CommandApartment.PresentationDependent,
                ArtworkId = "ReportDataMatrixCreate",
                HelpTopic = "D64_QMRF_Report.html",
                Tooltip = TooltipHelper.CreateToolTip("Ribbon.Report.QMRF.ToolTip.Header", "Ribbon.Report.QMRF.ToolTip.Body", Lang.ResourceManager)
            });

            // The export group is added after the reports group, so it follows it on the same tab.
            IRibbonGroup ribbonGroupExport = ribbonTab.AddGroup(new DynamicString("Ribbon.Report.Group.Export", Lang.ResourceManager));
            
            // The four export buttons differ only in their resource keys and in the ExportType
            // passed to Controller.CreateExportCommand, which is called once per button to get
            // that button's command.
            ribbonGroupExport.AddButton(new RibbonItemDescriptor() { Name = new DynamicString("Ribbon.Report.Group.Export.Button.SMI", Lang.ResourceManager), Tooltip =  TooltipHelper.CreateToolTip("Ribbon.Report.SMI.ToolTip.Header", "Ribbon.Report.SMI.ToolTip.Body", Lang.ResourceManager), 
                HelpTopic = "Export_smi.html" ,Command = Controller.CreateExportCommand(ExportType.SMI), CommandApartment = CommandApartment.PresentationIndependent, ArtworkId = "ExportFile" });
            ribbonGroupExport.AddButton(new RibbonItemDescriptor() { Name = new DynamicString("Ribbon.Report.Group.Export.Button.SDF", Lang.ResourceManager), Tooltip =  TooltipHelper.CreateToolTip("Ribbon.Report.SDF.ToolTip.Header", "Ribbon.Report.SDF.ToolTip.Body", Lang.ResourceManager), 
                HelpTopic = "Export_smi.html" , Command = Controller.CreateExportCommand(ExportType.SDF), CommandApartment = CommandApartment.PresentationIndependent, ArtworkId = "ExportFile"});
            ribbonGroupExport.AddButton(new RibbonItemDescriptor() { Name = new DynamicString("Ribbon.Report.Group.Export.Button.CAS", Lang.ResourceManager), Tooltip =  TooltipHelper.CreateToolTip("Ribbon.Report.CAS.ToolTip.Header", "Ribbon.Report.CAS.ToolTip.Body", Lang.ResourceManager), 
                HelpTopic = "Export_smi.html" , Command = Controller.CreateExportCommand(ExportType.CAS), CommandApartment = CommandApartment.PresentationIndependent, ArtworkId = "ExportFile"});
            ribbonGroupExport.AddButton(new RibbonItemDescriptor() { Name = new DynamicString("Ribbon.Report.Group.Export.Button.DataMatrix", Lang.ResourceManager), Tooltip =  TooltipHelper.CreateToolTip("Ribbon.Report.DM.ToolTip.Header", "Ribbon.Report.DM.ToolTip.Body", Lang.ResourceManager), 
                HelpTopic = "Export_smi.html" , Command = Controller.CreateExportCommand(ExportType.DataMatrix), CommandApartment = CommandApartment.PresentationIndependent, ArtworkId = "ExportFile"});
            
            // The pane is created for ribbonTab, which ties it to the report tab rather than
            // standing on its own.
            IPane predictionReportLeftPane = ModuleIntegrationService.LeftPanel.AddPane(ribbonTab);
            // The view item is stored on the controller before anything else touches it, because
            // the next line reads it back from Controller.
            Controller.AvailableDataToReportPaneItem = predictionReportLeftPane.AddView(new DynamicString("Pane.Report.AvailableDataToReport", Lang.ResourceManager), 
                new Grid { Height = 200 },true);
            // The view item starts hidden; the controller holds the reference to it.
            Controller.AvailableDataToReportPaneItem.Visible = false;
        }
    }
}
