using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using Toolbox.App;
using Xunit;

namespace Toolbox.Tests.App
{
    /// <summary>
    /// WPF does not run here, so the program's composition is read from the assemblies of the bootstrapper's catalog (against
    /// the WPF reference assemblies): every [Import] that must be satisfied (not [ImportMany], not AllowDefault) and every
    /// contract the code fetches one at a time finds exactly one export.
    /// </summary>
    public class WiringTests
    {
        /// <summary>
        /// Contracts the bootstrapper exports in code: the container exports itself.
        /// </summary>
        private static readonly string[] ExportedByTheBootstrapper = { "System.ComponentModel.Composition.Hosting.CompositionContainer" };

        /// <summary>
        /// The contracts that the libraries, the modules and the app fetch one at a time by code (ServiceLocator.Current.GetInstance,
        /// GetExportedValue). Left out, as only dead code fetches them: ISearchByDepictionDialog (Toolbox.Modules.Input's
        /// InputModuleController.ExecuteSearchByDepictionAsync, private and never called) and ISelectionController&lt;Quantity&gt;
        /// (Toolbox.UI.WPF.Controls.GapFilling's OptionsModulesLoader.ChangeDescriptorUnitsAsync, private and never called).
        /// </summary>
        private static readonly string[] FetchedByCode =
        {
            "Toolbox.Client.Declarations.Services.IToolboxPolicyService",
            "Toolbox.Infrastructure.Services.IToolboxExplainerService",
            "Toolbox.Infrastructure.Services.IDialogService",
            "Toolbox.Infrastructure.Services.IWorkflowService",
            "Toolbox.Infrastructure.Views.IDocumentTree",
            "Toolbox.Infrastructure.Services.IToolboxClientService",
            "Toolbox.Infrastructure.ICurrentUIStateService",
            "Prism.Events.IEventAggregator",
            "Toolbox.Infrastructure.Services.IToolboxCommandInvokeService",
            "Toolbox.Infrastructure.IMainDataMatrix",
            "Toolbox.Infrastructure.Services.IKeyboardShortcutsService",
            "Toolbox.Infrastructure.Declarations.IEndpointController",
            "Toolbox.Desktop.Client.Services.IToolboxContentService",
            "Toolbox.Client.Declarations.Services.IExtraActionsService",
            "Toolbox.Infrastructure.Services.IToolboxMenuService",
            "Toolbox.Client.Declarations.Services.IExecuteOptionsService",
            "Toolbox.Infrastructure.IShell",
            "Toolbox.Infrastructure.Services.IToolboxSplashScreenService",
            "Toolbox.Infrastructure.Services.IToolboxDataMatrixExportService",
            "System.ComponentModel.Composition.Hosting.CompositionContainer",
            "Toolbox.Modules.Input.Dialogs.SearchDialogs.ISearchByCASDialog",
            "Toolbox.Modules.Input.Dialogs.SearchDialogs.ISearchByCustomIdDialog",
            "Toolbox.Modules.Input.Dialogs.SearchDialogs.ISearchByIUCLIDIdDialog",
            "Toolbox.Modules.Input.Dialogs.SearchDialogs.ISearchByNameDialog",
            "Toolbox.Modules.Input.Dialogs.SearchDialogs.ISelectChemicalsDialog",
            "Toolbox.Infrastructure.EndpointSelection.IFactoryEndpointSelection",
            "Toolbox.UI.WPF.Controls.GapFilling.GapFillingSessionControl",
            "Toolbox.UI.WPF.Controls.GapFilling.ViewModels.GapFillingSessionControlViewModel",
            "Toolbox.UI.WPF.Controls.GapFilling.ViewModels.Options.OptionsModulesLoader",
            "Toolbox.UI.WPF.Controls.GapFilling.GraphDrawing.ViewModels.LineViewControl",
            "Toolbox.UI.WPF.Controls.GapFilling.ViewModels.DescriptorsViewModel",
        };

        /// <summary>
        /// Attributes are matched by their full name. Types read through a MetadataLoadContext are
        /// not the runtime's types, so comparing them with typeof(ExportAttribute) would never
        /// succeed.
        /// </summary>
        private const string Mef = "System.ComponentModel.Composition.";

        [Fact]
        public void EveryImportAndEveryContractFetchedByCode_HasExactlyOneExport()
        {
            // The MetadataLoadContext reads the assemblies without running them, which is why the
            // WPF assemblies can be inspected here. The resolver must reach every assembly they
            // reference, core library included, or reading types and attributes throws.
            using var context = new MetadataLoadContext(new PathAssemblyResolver(ResolvablePaths()));
            var types = Bootstrapper.CatalogAssemblies
                .SelectMany(assembly => context.LoadFromAssemblyPath(assembly.Location).GetTypes())
                .ToList();
            // Each export yields its contract once. A contract the bootstrapper exports counts the
            // same as one exported by a type.
            var exports = ExportedByTheBootstrapper.Concat(types.SelectMany(ExportsOf)).ToList();

            // Imports and the contracts fetched by code are checked alike. A count of 0 means
            // nothing satisfies the contract and 2 or more means it is ambiguous; both are
            // reported. Strings are compared exactly, so the FetchedByCode entries must be written
            // in the form Name and Contract produce.
            var wrong = types.SelectMany(ImportsOf).Concat(FetchedByCode.Select(contract => (Where: "fetched by code", Contract: contract)))
                .Select(import => (import.Where, import.Contract, Count: exports.Count(e => e == import.Contract)))
                .Where(import => import.Count != 1)
                .Select(import => $"{import.Where}: {import.Contract} is exported {import.Count} times")
                .ToList();

            // The message lists every wrong contract, so one run shows them all.
            Assert.True(wrong.Count == 0, string.Join(Environment.NewLine, wrong));
        }

        private static IEnumerable<string> ExportsOf(Type type)
        {
            // Only a concrete class can be created to satisfy a class-level export. Member exports
            // are read from every type.
            if (type.IsClass && !type.IsAbstract)
            {
                foreach (var export in Attributes(type, "ExportAttribute"))
                {
                    yield return Contract(export, type);
                }
            }

            foreach (var (member, memberType) in Members(type))
            {
                foreach (var export in Attributes(member, "ExportAttribute"))
                {
                    yield return Contract(export, memberType);
                }
            }
        }

        /// <summary>
        /// The imports to be satisfied: the [Import] properties and fields, and the parameters of an [ImportingConstructor].
        /// </summary>
        private static IEnumerable<(string Where, string Contract)> ImportsOf(Type type)
        {
            // A property or field counts only if it carries [Import]. A parameter of an
            // [ImportingConstructor] is an import even without one, hence Imported is true.
            var members = Members(type)
                .Select(m => (Where: $"{type.FullName}.{m.Member.Name}", m.Type, Attributes: m.Member.GetCustomAttributesData(), Imported: false));
            var parameters = type.GetConstructors(Declared)
                .Where(c => Attributes(c, "ImportingConstructorAttribute").Any())
                .SelectMany(c => c.GetParameters())
                .Select(p => (Where: $"{type.FullName}({p.Name})", Type: p.ParameterType, Attributes: p.GetCustomAttributesData(), Imported: true));

            foreach (var (where, importType, attributes, imported) in members.Concat(parameters))
            {
                var import = attributes.FirstOrDefault(a => a.AttributeType.FullName == Mef + "ImportAttribute");
                // Only AllowDefault = true makes an import optional. An explicit AllowDefault =
                // false keeps it required.
                bool optional = import != null && import.NamedArguments.Any(n => n.MemberName == "AllowDefault" && (bool)n.TypedValue.Value);
                bool many = attributes.Any(a => a.AttributeType.FullName == Mef + "ImportManyAttribute");
                // A parameter with no [Import] takes its own type as the contract.
                if ((import != null || imported) && !optional && !many)
                {
                    yield return (where, import == null ? Name(Unwrapped(importType)) : Contract(import, Unwrapped(importType)));
                }
            }
        }

        /// <summary>
        /// The contract of an [Export] or [Import]: its contract name and type, else those of the member.
        /// </summary>
        private static string Contract(CustomAttributeData attribute, Type memberType)
        {
            var arguments = attribute.ConstructorArguments;
            // The first string argument is the contract name and the first Type argument is the
            // contract type. For example, [Export(typeof(IFoo))] gives "IFoo", [Export("x",
            // typeof(IFoo))] gives "x (IFoo)", and [Export("x")] gives "x" with the member's type
            // in brackets.
            string name = arguments.Select(a => a.Value).OfType<string>().FirstOrDefault();
            Type type = arguments.Select(a => a.Value).OfType<Type>().FirstOrDefault() ?? memberType;
            return name == null ? Name(type) : $"{name} ({Name(type)})";
        }

        /// <summary>
        /// The exported type of a Lazy or ExportFactory import.
        /// </summary>
        private static Type Unwrapped(Type type)
        {
            // A generic definition's full name ends in a backtick and its arity, as in
            // "System.Lazy`1" or "System.Lazy`2" (Lazy with metadata). StartsWith takes both.
            string definition = type.IsGenericType ? type.GetGenericTypeDefinition().FullName : null;
            return definition != null && (definition.StartsWith("System.Lazy`") || definition.StartsWith(Mef + "ExportFactory`"))
                ? type.GetGenericArguments()[0]
                : type;
        }

        private static string Name(Type type)
        {
            // The full name of a constructed generic type carries assembly-qualified arguments, so
            // this form is built instead. For example, List<int> gives
            // "System.Collections.Generic.List(System.Int32)".
            return type.IsGenericType
                ? $"{type.GetGenericTypeDefinition().FullName.Split('`')[0]}({string.Join(",", type.GetGenericArguments().Select(Name))})"
                : type.FullName;
        }

        /// <summary>
        /// The MEF attributes of that name on the member. Only [Export] itself counts as an export: an attribute derived
        /// from it ([ModuleExport]) exports a module to the bootstrapper, which no import takes.
        /// </summary>
        private static IEnumerable<CustomAttributeData> Attributes(MemberInfo member, string name)
        {
            return member.GetCustomAttributesData().Where(a => a.AttributeType.FullName == Mef + name);
        }

        /// <summary>
        /// DeclaredOnly reads an inherited member on its declaring type only, not once more for
        /// each derived type.
        /// </summary>
        private const BindingFlags Declared = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;

        private static IEnumerable<(MemberInfo Member, Type Type)> Members(Type type)
        {
            return type.GetProperties(Declared).Select(p => ((MemberInfo)p, p.PropertyType))
                .Concat(type.GetFields(Declared).Select(f => ((MemberInfo)f, f.FieldType)));
        }

        /// <summary>
        /// The program's assemblies and their dependencies (beside the tests), the WPF reference assemblies, and the runtime's others.
        /// </summary>
        private static IEnumerable<string> ResolvablePaths()
        {
            var wpf = Directory.GetFiles(WpfReferenceDirectory(), "*.dll");
            var program = Directory.GetFiles(AppContext.BaseDirectory, "*.dll");
            // Each file name is taken from one folder only. The WPF reference and program folders
            // win over the runtime's copy of the same file.
            var taken = new HashSet<string>(wpf.Concat(program).Select(Path.GetFileName), StringComparer.OrdinalIgnoreCase);
            var runtime = Directory.GetFiles(RuntimeEnvironment.GetRuntimeDirectory(), "*.dll").Where(p => !taken.Contains(Path.GetFileName(p)));
            return wpf.Concat(program).Concat(runtime);
        }

        /// <summary>
        /// The WPF targeting pack of this .NET version: in the dotnet folder's packs, or (on Linux) in the NuGet package
        /// folder, which the build writes into the tests' runtime configuration.
        /// </summary>
        private static string WpfReferenceDirectory()
        {
            // The runtime directory is dotnet/shared/Microsoft.NETCore.App/<version>, so three
            // levels up is the dotnet folder.
            string dotnet = Path.GetFullPath(Path.Combine(RuntimeEnvironment.GetRuntimeDirectory(), "..", "..", ".."));
            string nuget = AppContext.GetData("NuGetPackageRoot") as string ?? string.Empty;
            // The reference pack must match the running major version; on .NET 8 this gives
            // "net8.0".
            string framework = $"net{Environment.Version.Major}.0";

            // NuGet writes package folders in lower case. The newest version is tried first. A
            // suffix after '-' is dropped, so "8.0.0-preview.1" sorts as 8.0.0, and a folder name
            // that does not parse sorts last.
            string directory = new[] { Path.Combine(dotnet, "packs", "Microsoft.WindowsDesktop.App.Ref"), Path.Combine(nuget, "microsoft.windowsdesktop.app.ref") }
                .Where(Directory.Exists)
                .SelectMany(Directory.GetDirectories)
                .OrderByDescending(version => Version.TryParse(Path.GetFileName(version).Split('-')[0], out var v) ? v : new Version())
                .Select(version => Path.Combine(version, "ref", framework))
                .FirstOrDefault(Directory.Exists);
            // The test fails with a message here rather than passing null on to
            // Directory.GetFiles.
            Assert.True(directory != null, "The WPF targeting pack (Microsoft.WindowsDesktop.App.Ref) was not found.");
            return directory;
        }
    }
}
