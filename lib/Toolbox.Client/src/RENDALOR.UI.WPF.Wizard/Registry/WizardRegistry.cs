using System;
using System.Collections.Generic;

namespace RENDALOR.UI.WPF.Wizard.Registry
{
    /// <summary>
    /// The wizards by name, and for each the type of view that shows each type of its items.
    /// </summary>
    public static class WizardRegistry
    {
        private static readonly object Lock = new object();
        private static readonly Dictionary<string, Type> Wizards = new Dictionary<string, Type>();
        private static readonly Dictionary<string, Dictionary<Type, Type>> ItemViews = new Dictionary<string, Dictionary<Type, Type>>();

        public static void RegisterWizard(string wizardName, Type wizardType)
        {
            lock (Lock)
            {
                Wizards[wizardName] = wizardType;
            }
        }

        /// <summary>
        /// Registers the view type that shows items of <paramref name="itemType"/> in the wizard.
        /// </summary>
        public static void RegisterWizardItemTypes(string wizardName, Type itemType, Type itemViewType)
        {
            lock (Lock)
            {
                if (!ItemViews.TryGetValue(wizardName, out var views))
                {
                    ItemViews[wizardName] = views = new Dictionary<Type, Type>();
                }

                views[itemType] = itemViewType;
            }
        }

        /// <summary>
        /// The view type registered for the item type in the wizard, or for the nearest of its base types.
        /// </summary>
        public static Type GetItemViewType(string wizardName, Type itemType)
        {
            lock (Lock)
            {
                if (ItemViews.TryGetValue(wizardName, out var views))
                {
                    for (var type = itemType; type != null; type = type.BaseType)
                    {
                        if (views.TryGetValue(type, out var viewType))
                        {
                            return viewType;
                        }
                    }
                }
            }

            throw new InvalidOperationException($"No view is registered for {itemType.Name} in the wizard {wizardName}.");
        }
    }
}
