/*
 * Returns the resource keyed "GapFillingStatesTemplate" for non-null IGapFillingState items when
 * the container is a FrameworkElement. Returns null otherwise, including when the resource is not
 * a DataTemplate.
 */
using Toolbox.Client.Declarations.GapFilling;
using System.Windows;
using System.Windows.Controls;

namespace Toolbox.Modules.Input.Tools
{
    public class GapFillingStateTemplateSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (container is FrameworkElement element
                && item != null && item is IGapFillingState)
            {
                return element.FindResource("GapFillingStatesTemplate") as DataTemplate;
            }

            return null;
        }
    }

}
