/*
 * Base master-view state that starts visible and offers one sorting option, by item name under a
 * translated label, which is also made the current sort.
 */
using RENDALOR.UI.WPF.Tools.Decorators.Models;
using System;

namespace Toolbox.Infrastructure.TTSC.PredefinedMasterViewStates
{
    public class BasicTTSCMasterViewDecoratorState : MasterViewDecoratorState
    {
        protected readonly string UnknownGroup;

        public BasicTTSCMasterViewDecoratorState(Guid id = default) : base(id)
        {
            UnknownGroup = "Unknown";
            IsVisible = true;

            // The lambda ignores the iteration argument and sorts on Name. GetName needs every
            // item to be a TwoTierSelectionExtendedItem, since any other type gives null from the
            // as-cast and the Name read then throws.
            var nameSortingOption = new MasterViewSortOption(RENDALOR.Localization.ResourceManagerExtensions.Translate(Toolbox.Infrastructure.Properties.Lang.ResourceManager, "MasterViewOption.Name"),
                (item, iteration) => GetName(item));

            SortingOptions.Add(nameSortingOption);
            CurrentSortingOption = nameSortingOption;
        }
        private object GetName(object item)
        {
            return (item as TwoTierSelectionExtendedItem).Name;
        }
    }
}
