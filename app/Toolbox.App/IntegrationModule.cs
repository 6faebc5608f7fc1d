using System.ComponentModel.Composition;
using System.Windows;
using Prism.Events;
using Prism.Mef.Modularity;
using Prism.Modularity;
using Toolbox.App.Services;
using Toolbox.App.Shell;
using Toolbox.Infrastructure;
using Toolbox.Infrastructure.Events;
using Toolbox.Infrastructure.Services;

namespace Toolbox.App
{
    /// <summary>
    /// The app's own module, which the other modules depend on: it puts the ribbon, the left panel, the notifications
    /// and the progress bar into the shell window, and publishes the client's events to the modules.
    /// </summary>
    [Module(ModuleName = "IntegrationModule")]
    [ModuleExport(typeof(IntegrationModule))]
    public class IntegrationModule : ToolboxModule
    {
        [Import]
        public IToolboxSplashScreenService ToolboxSplashScreenService { get; set; }

        [Import]
        public IShell Shell { get; set; }

        [Import]
        public IModuleIntegrationService ModuleIntegrationService { get; set; }

        [Import]
        public IToolboxNotificationService NotificationService { get; set; }

        [Import]
        public IProgressPanel ProgressPanel { get; set; }

        [Import]
        public IToolboxClientService ClientService { get; set; }

        [Import]
        public IEventAggregator EventAggregator { get; set; }

        public override void InitializeOverride()
        {
            ToolboxSplashScreenService.NotifyLoadingModule("Integration");

            var integration = (ModuleIntegrationService)ModuleIntegrationService;
            ((ShellWindow)Shell).ShowParts(integration.RibbonView, integration.LeftPanelView,
                ((NotificationService)NotificationService).View, ((ProgressPanel)ProgressPanel).View);

            var client = ClientService.Client;
            // told on the UI thread, whichever thread the client's task ended on (the document tree's collections are bound)
            client.DocumentCollectionChanged += (sender, e) => Application.Current.Dispatcher.Invoke(() => EventAggregator.GetEvent<ToolboxClientDocumentCollectionChangedEvent>().Publish(e));
            client.ListStateChanged += (sender, e) => Application.Current.Dispatcher.Invoke(() => EventAggregator.GetEvent<ToolboxClientListChangedEvent>().Publish(e));
        }
    }
}
