using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using System.Reflection;
using System.Windows;
using CommonServiceLocator;
using Lamar;
using Prism.Modularity;
using RENDALOR.StructureMap2;
using RENDALOR.UoM;
using RENDALOR.UoM.Interfaces;
using Toolbox.App.Shell;
using Toolbox.Client;
using Toolbox.Client.Declarations;
using Toolbox.Client.Declarations.Remote;
using Toolbox.Infrastructure;
using Toolbox.Infrastructure.Services;

namespace Toolbox.App
{
    /// <summary>
    /// Starts the program: registers the server, the client and the units in the IoC container, composes the
    /// shell and the modules with MEF, initializes the modules in dependency order under the splash screen,
    /// and shows the shell window.
    /// </summary>
    public class Bootstrapper
    {
        /// <summary>
        /// The module assemblies of the MEF catalog.
        /// </summary>
        private static readonly Assembly[] ModuleAssemblies =
        {
            typeof(Toolbox.Modules.Input.InputModule).Assembly,
            typeof(Toolbox.Modules.Menus.ExtraActionDecorators.MP_EAD_ShowMetabolicMap).Assembly,
            typeof(Toolbox.Modules.Report.ReportModule).Assembly,
            typeof(Toolbox.UI.WPF.Controls.GapFilling.ViewModels.Options.OptionsModulesLoader).Assembly,
        };

        private readonly Application application;

        public Bootstrapper(Application application)
        {
            this.application = application;
        }

        public CompositionContainer Container { get; private set; }

        /// <summary>
        /// Gets the assemblies of the MEF catalog: the app, the shared libraries and the modules.
        /// </summary>
        public static IEnumerable<Assembly> CatalogAssemblies =>
            new[] { typeof(Bootstrapper).Assembly, typeof(ToolboxModule).Assembly, typeof(ToolboxClient).Assembly }.Concat(ModuleAssemblies);

        /// <summary>
        /// IoC registration must come before composition. Parts made during composition or module
        /// initialization may resolve from StructureMapContainer; for example, deserializing
        /// SortCriteria needs IFamilyGroup.
        /// </summary>
        public void Run()
        {
            RegisterClient();
            Compose();

            var splash = Container.GetExportedValue<IToolboxSplashScreenService>();
            splash.Notify("Starting the Toolbox");
            var problems = InitializeModules();
            splash.Stop();

            var shell = (ShellWindow)Container.GetExportedValue<IShell>();
            shell.ActivateFullUserInterface();
            this.application.MainWindow = shell;
            // Closing the main window set just above ends the application.
            this.application.ShutdownMode = ShutdownMode.OnMainWindowClose;
            shell.Show();

            // The problems are reported once, after the shell is shown, one per line in a single
            // message.
            if (problems.Count > 0)
            {
                Container.GetExportedValue<IDialogService>().ShowMessage(string.Join(Environment.NewLine, problems), "Toolbox");
            }
        }

        /// <summary>
        /// The server stand-in, the one client of its session and the unit families, in the program's IoC container.
        /// </summary>
        public static void RegisterClient()
        {
            // One server instance backs both ISessionApi and the client, so both use the same
            // session.
            var sessionApi = new ToolboxServer.ToolboxServer();
            var registry = new ServiceRegistry();
            registry.For<IFamilyGroup>().Use(FamilyGroup.Default);
            registry.For<ISessionApi>().Use(sessionApi);
            registry.For<Toolbox.General.System.IToolboxSmilesIntepreter>().Use(new ToolboxServer.ToolboxSmilesInterpreter());
            registry.For<IToolboxClient>().Use(new ToolboxClient(sessionApi));
            StructureMapContainer.Container.Configure(registry);
        }

        /// <summary>
        /// The MEF container of the app, the shared libraries and the modules; it exports itself, and
        /// <c>ServiceLocator.Current</c> answers from it.
        /// </summary>
        private void Compose()
        {
            Container = new CompositionContainer(new AggregateCatalog(CatalogAssemblies.Select(a => new AssemblyCatalog(a))));
            // The container exports itself, so parts can import CompositionContainer;
            // GapFillingHost does.
            Container.ComposeExportedValue(Container);

            var locator = new MefServiceLocator(Container);
            // The provider hands out the same locator on every call.
            ServiceLocator.SetLocatorProvider(() => locator);
        }

        /// <summary>
        /// Initializes each module after those it depends on: RegisterTypes, then OnInitialized.
        /// </summary>
        /// <returns>The modules left out because a dependency is missing, one line each.</returns>
        private IList<string> InitializeModules()
        {
            var problems = new List<string>();
            foreach (var module in ModuleOrder.Sort(Container.GetExports<IModule, IDictionary<string, object>>(), problems))
            {
                // the Prism stand-in's container interfaces have no members: the modules' parts are composed by MEF
                module.Value.RegisterTypes(null);
                // Within each module RegisterTypes runs before OnInitialized. An exception here is
                // not caught and stops Run.
                module.Value.OnInitialized(null);
            }
            return problems;
        }
    }
}
