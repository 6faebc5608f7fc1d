using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Prism.Events;
using Toolbox.App.Shell;
using Toolbox.Infrastructure.Events;
using Toolbox.Infrastructure.Ribbon;
using Toolbox.Infrastructure.Services;
using Toolbox.Infrastructure.SidePanel;

namespace Toolbox.App.Services
{
    /// <summary>
    /// Where the modules put their parts of the shell: the ribbon and the left panel, whose pane follows the selected tab.
    /// </summary>
    [Export(typeof(IModuleIntegrationService))]
    public class ModuleIntegrationService : IModuleIntegrationService
    {
        private readonly Shell.Ribbon ribbon;
        private readonly Shell.SidePanel leftPanel = new Shell.SidePanel();

        [ImportingConstructor]
        public ModuleIntegrationService(IEventAggregator eventAggregator, IToolboxCommandInvokeService commandInvokeService)
        {
            this.ribbon = new Shell.Ribbon(eventAggregator, commandInvokeService);
            eventAggregator.GetEvent<RibbonSelectedTabChangedEvent>().Subscribe(OnSelectedTabChanged);
        }

        public IRibbon Ribbon => this.ribbon;

        public ISidePanel LeftPanel => this.leftPanel;

        internal FrameworkElement RibbonView => this.ribbon.View;

        internal FrameworkElement LeftPanelView => this.leftPanel.View;

        /// <summary>
        /// Shows the items of the pane of the tab of type <paramref name="rtype"/> in a dialog of their own, and puts them back after.
        /// </summary>
        public void DisplayPaneItemsInSeparateDialog(RibbonTabType rtype, string dialogTitle, out bool dialogResult)
        {
            var items = this.leftPanel.PaneOf(this.ribbon.FindTab(rtype))?.Items.ToList();
            var content = new StackPanel();
            this.leftPanel.View.Children.Clear();
            items?.ForEach(i => content.Children.Add(i.View));

            dialogResult = new DialogWindow(dialogTitle, content).WithButton("OK", true).WithButton("Cancel", null).Ask() == true;

            content.Children.Clear();
            this.leftPanel.Refresh();
        }

        private void OnSelectedTabChanged(IRibbonTab tab)
        {
            this.leftPanel.ShowPaneOf(tab);
        }
    }
}
