/*
 * Holds the test doubles for infrastructure code. Locator is a dictionary-backed
 * CommonServiceLocator that installs itself as the process-wide provider. ServiceLocatorCollection
 * names the xUnit collection in which tests that install a Locator run one after another.
 * MasterViewItems creates master-view items without running their constructors and sets only what
 * the options read. Install must run before the code under test resolves a service; services added
 * after Install are still found, since the provider always returns the same Locator.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using CommonServiceLocator;
using RENDALOR.Toolbox.CS.Declarations.ToolboxObjectsMetadata;
using Toolbox.Client.Declarations.Subcategorization;
using Toolbox.Infrastructure.TTSC;
using Xunit;

namespace Toolbox.Tests.Infrastructure
{
    /// <summary>
    /// The service locator the Toolbox.Infrastructure code resolves its services from (ServiceLocator.Current).
    /// </summary>
    internal class Locator : ServiceLocatorImplBase
    {
        /// <summary>
        /// There is one service per registration type, and a second Add for the same type replaces
        /// the first.
        /// </summary>
        private readonly Dictionary<Type, object> services = new Dictionary<Type, object>();

        public static Locator Install()
        {
            var locator = new Locator();
            // The lambda captures this instance and replaces any provider installed before, for
            // the whole process.
            ServiceLocator.SetLocatorProvider(() => locator);
            return locator;
        }

        /// <summary>
        /// The key is typeof(T), the static type at the call, so a service added as an interface is
        /// found only under that interface.
        /// </summary>
        public Locator Add<T>(T service)
        {
            this.services[typeof(T)] = service;
            return this;
        }

        protected override object DoGetInstance(Type serviceType, string key)
            => this.services.TryGetValue(serviceType, out var service) ? service : null;

        /// <summary>
        /// Only single-instance lookups are supported; asking for all instances throws
        /// NotSupportedException.
        /// </summary>
        protected override IEnumerable<object> DoGetAllInstances(Type serviceType) => throw new NotSupportedException();
    }

    /// <summary>
    /// Tests that install a service locator (a process-wide setting) run one after another.
    /// </summary>
    [CollectionDefinition(Name)]
    public class ServiceLocatorCollection
    {
        /// <summary>
        /// Test classes join the collection by passing this name to [Collection]. xUnit runs tests
        /// of one collection sequentially, which keeps the shared locator from being swapped
        /// mid-test.
        /// </summary>
        public const string Name = "ServiceLocator";
    }

    /// <summary>
    /// Items of the two-tier selection master views. Their constructor sets a WPF brush
    /// (BackgroundColor = Brushes.Transparent), which cannot be made without the WPF runtime, so they
    /// are made without it and given only what the master-view options read.
    /// </summary>
    internal static class MasterViewItems
    {
        /// <summary>
        /// The private field is looked up once. If it were renamed, GetField would return null and
        /// every SetValue in Fill would throw.
        /// </summary>
        private static readonly FieldInfo NameField =
            typeof(TwoTierSelectionItem).GetField("_name", BindingFlags.Instance | BindingFlags.NonPublic);

        /// <summary>
        /// GetUninitializedObject runs no constructor or field initializer, so every field starts
        /// as null or zero. Anything else an option reads must be set by Fill.
        /// </summary>
        public static TwoTierSelectionExtendedItem Item(string name, ToolboxObjectInfo toolboxObject = null, string category = null)
            => Fill((TwoTierSelectionExtendedItem)RuntimeHelpers.GetUninitializedObject(typeof(TwoTierSelectionExtendedItem)),
                name, toolboxObject, category);

        public static TwoTierStatisticsItemContainer Container(bool isValid = true, bool improvesStatistics = true,
            bool isUsed = false, bool isAcceptable = false, bool isPrimary = false,
            int analoguesCount = 0, int orderIndex = 0, IQualifiable queryObject = null, string name = "item")
        {
            // Containers are made the same way and get no toolbox object or category.
            var container = Fill((TwoTierStatisticsItemContainer)RuntimeHelpers.GetUninitializedObject(typeof(TwoTierStatisticsItemContainer)),
                name, null, null);
            container.QueryObject = queryObject;
            // These keys are the qualifier names the subcategorization options look up. The tests'
            // expected ranks and groups depend on these exact strings.
            container.GroupingQualifiers = new Dictionary<string, bool>
            {
                ["IsValid"] = isValid,
                ["ImprovesStatistics"] = improvesStatistics,
                ["IsUsed"] = isUsed,
                ["SatisfiesAcceptanceCriteria"] = isAcceptable,
                ["IsPrimary"] = isPrimary,
            };
            container.SortingQualifiers = new Dictionary<string, int>
            {
                ["AnaloguesCount"] = analoguesCount,
                ["OrderIndex"] = orderIndex,
            };
            return container;
        }

        private static T Fill<T>(T item, string name, ToolboxObjectInfo toolboxObject, string category) where T : TwoTierSelectionItem
        {
            // The name can only be set by reflection because _name is private.
            NameField.SetValue(item, name);
            item.ToolboxObject = toolboxObject;
            item.Category = category;
            return item;
        }
    }
}
