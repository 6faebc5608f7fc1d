using System;
using System.Windows;
using Toolbox.Infrastructure;

namespace Toolbox.App
{
    /// <summary>
    /// The program: runs the bootstrapper, which composes the shell and the modules and shows the shell window.
    /// </summary>
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            try
            {
                new Bootstrapper(this).Run();
            }
            catch (Exception exception)
            {
                // a module that failed to initialize has left its error in ToolboxComposition.LastError
                var error = ToolboxComposition.LastError ?? new ToolboxCompositionException(exception);
                MessageBox.Show(error.Message, "Toolbox could not start", MessageBoxButton.OK, MessageBoxImage.Error);
                Shutdown(1);
            }
        }
    }
}
