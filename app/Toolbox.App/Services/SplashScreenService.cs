using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Toolbox.Infrastructure.Services;

namespace Toolbox.App.Services
{
    /// <summary>
    /// The splash window shown while the bootstrapper initializes the modules, with the step it is at.
    /// </summary>
    [Export(typeof(IToolboxSplashScreenService))]
    public class SplashScreenService : IToolboxSplashScreenService
    {
        private Window window;
        private TextBlock status;

        public void Notify(string message)
        {
            if (this.window == null)
            {
                this.status = new TextBlock { Margin = new Thickness(20, 0, 20, 20) };
                this.window = new Window
                {
                    WindowStyle = WindowStyle.None,
                    ResizeMode = ResizeMode.NoResize,
                    SizeToContent = SizeToContent.WidthAndHeight,
                    MinWidth = 400,
                    WindowStartupLocation = WindowStartupLocation.CenterScreen,
                    ShowInTaskbar = false,
                    Content = new StackPanel { Children = { new TextBlock { Text = "Toolbox", FontSize = 32, Margin = new Thickness(20) }, this.status } }
                };
                this.window.Show();
            }

            this.status.Text = message;
            // the modules are initialized on the UI thread: let the splash draw the new text now
            this.window.Dispatcher.Invoke(DispatcherPriority.Render, new System.Action(() => { }));
        }

        public void NotifyLoadingModule(string moduleName)
        {
            Notify($"Loading the {moduleName} module...");
        }

        public void Stop()
        {
            this.window?.Close();
            this.window = null;
        }
    }
}
