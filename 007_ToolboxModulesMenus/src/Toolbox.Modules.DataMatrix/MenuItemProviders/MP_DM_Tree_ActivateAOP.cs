/*
 * Supplies two tree-cell menu items that hand the cell's result producer to external services. One
 * activates an AOP for the list's target chemical, and the other opens the Effectopedia wizard.
 * Both commands read Context when they run, so the host must assign Context before the items are
 * used.
 */
namespace Toolbox.Modules.DataMatrix.MenuItemProviders
{
    using Prism.Commands;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using System.Windows.Controls;
    using Toolbox.Infrastructure;
    using Toolbox.Infrastructure.MenuContexts;
    using Toolbox.Infrastructure.Services;
    using RENDALOR.Localization;
    using Toolbox.Modules.Menus.Properties;

    [Export(typeof(IMenuItemsProvider<DM_TreeCellContext>))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class MP_DM_Tree_ActivateAOP : IMenuItemsProvider<DM_TreeCellContext>
    {
        public DM_TreeCellContext Context { get; set; }

        /// <summary>
        /// Order 200 places these items after providers with lower values, such as the Order 30
        /// comment-row and copy-path providers.
        /// </summary>
        public int Order => 200;

        [Import]
        public IToolboxAOPService AopService { get; set; }

        [Import]
        public IToolboxEffectopediaService EffectopediaService { get; set; }

        public IEnumerable<object> MenuItems
        {
            get
            {
                var menu = new List<object>();

                // The AOP item is enabled only while CanExecuteAOP holds. The Effectopedia command
                // has no predicate, so that item is always enabled.
                menu.Add(new MenuItem { Header = Lang.ResourceManager.Translate("MenuItem.ActivateAOP"), Command = new DelegateCommand(ActivareAOP, CanExecuteAOP), Icon = MenuItemsIconProvider.GetMenuItemIcon("Activate AOP") });
                menu.Add(new MenuItem { Header = Lang.ResourceManager.Translate("MenuItem.Effectopedia"), Command = new DelegateCommand(ActivateEffectopedia), Icon = MenuItemsIconProvider.GetMenuItemIcon("Activate Effectopedia Wizard") });

                return menu;
            }
        }

        /// <summary>
        /// All three conditions must hold: the cell has a producer, no AOP is active yet, and this
        /// producer has an AOP. The null check comes first so the later calls never receive a null
        /// producer.
        /// </summary>
        private bool CanExecuteAOP() => Context.ResultProducer != null && !AopService.HasActiveAOP && AopService.ProducerHasAOP(Context.ResultProducer);

        private void ActivareAOP()
        {
            // The target chemical comes from the cell's list, not from the producer.
            AopService.Activate(Context.ResultProducer, Context.List.TargetChemical);
        }

        private void ActivateEffectopedia()
        {
            EffectopediaService.Activate(Context.ResultProducer);
        }
    }
}
