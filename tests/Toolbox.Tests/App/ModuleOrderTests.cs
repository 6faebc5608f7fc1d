/*
 * Checks that ModuleOrder.Sort orders module exports by the names in their metadata, and that it
 * leaves out a module whose dependency is absent, adding a message to the problems list it is
 * given. The exports come from Module, so Sort sees only metadata and never a created module.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prism.Modularity;
using Toolbox.App;
using Xunit;

namespace Toolbox.Tests.App
{
    /// <summary>
    /// The bootstrapper initializes the [ModuleExport] modules in the order of their DependsOnModuleNames, and
    /// reports a module whose dependency is missing instead of initializing it.
    /// </summary>
    public class ModuleOrderTests
    {
        [Fact]
        public void Modules_AreInitializedAfterTheModulesTheyDependOn()
        {
            var problems = new List<string>();

            // InputModule comes before IntegrationModule, which it needs, so Sort must move
            // IntegrationModule ahead of it, while ReportModule, with no dependency, stays last.
            var order = ModuleOrder.Sort(new[] { Module("InputModule", "IntegrationModule"), Module("ReportModule"), Module("IntegrationModule") }, problems);

            Assert.Equal(new[] { "IntegrationModule", "InputModule", "ReportModule" }, order.Select(ModuleOrder.NameOf));
            Assert.Empty(problems);
        }

        [Fact]
        public void Module_WhoseDependencyIsMissing_IsLeftOutAndReported_WithTheModulesThatNeedIt()
        {
            var problems = new List<string>();

            // The chain ReportModule, InputModule, IntegrationModule ends in a missing module, so
            // both are dropped: InputModule is reported first, as missing its dependency, then
            // ReportModule, as depending on a module that could not be loaded.
            var order = ModuleOrder.Sort(new[] { Module("ReportModule", "InputModule"), Module("InputModule", "IntegrationModule"), Module("MenusModule") }, problems);

            Assert.Equal(new[] { "MenusModule" }, order.Select(ModuleOrder.NameOf));
            Assert.Collection(problems,
                p => Assert.Equal("The module InputModule is not loaded: the module IntegrationModule it depends on is missing.", p),
                p => Assert.Equal("The module ReportModule is not loaded: the module InputModule it depends on could not be loaded.", p));
        }

        /// <summary>
        /// A module export with the metadata that [ModuleExport] gives it.
        /// </summary>
        private static Lazy<IModule, IDictionary<string, object>> Module(string name, params string[] dependsOn)
        {
            // A module with no dependency gets null rather than an empty array, so Sort must
            // accept null.
            var metadata = new Dictionary<string, object> { ["ModuleName"] = name, ["DependsOnModuleNames"] = dependsOn.Length == 0 ? null : dependsOn };
            // Creating the module throws, so the test fails if Sort ever creates a module instead
            // of reading its metadata.
            return new Lazy<IModule, IDictionary<string, object>>(() => throw new InvalidOperationException("Not created to be ordered."), metadata);
        }
    }
}
