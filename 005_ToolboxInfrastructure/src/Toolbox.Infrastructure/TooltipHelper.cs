/*
 * Builds ribbon and WPF tooltips whose header and body come from DynamicString values, either
 * looked up by resource key or passed in.
 */
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using RENDALOR.Localization;
using RENDALOR.UI.WPF.Tools.Controls;
using Toolbox.Infrastructure.Ribbon;
using Binding = System.Windows.Data.Binding;
using TextWrapping = System.Windows.TextWrapping;
using Control = System.Windows.Controls.Control;
using System.Resources;

namespace Toolbox.Infrastructure
{
    public static class TooltipHelper
    {
        public static RibbonItemTooltip CreateToolTip(string titleKey, string textKey, ResourceManager mgr)
        {
            return new RibbonItemTooltip()
            {
                Header = new DynamicString(titleKey, mgr),
                Body = new DynamicString(textKey, mgr),
            };
        }

        public static ExtendedToolTip CreateToolTip(DynamicString title, DynamicString text)
        {
            ExtendedToolTip tooltip = new ExtendedToolTip();
            // Header and body are bound to DisplayText with the DynamicString as the source rather
            // than copied, so the tooltip reads the text through WPF binding.
            tooltip.SetBinding(ExtendedToolTip.HeaderTextProperty, 
                new System.Windows.Data.Binding()
                {
                    Path = new System.Windows.PropertyPath(nameof(DynamicString.DisplayText)),
                    Source = title
                });
            // Foreground is fixed to black regardless of theme.
            tooltip.Foreground = System.Windows.Media.Brushes.Black;

            // The body goes into a wrapping TextBlock, so long text breaks into lines instead of
            // widening the tooltip.
            TextBlock tb = new TextBlock()
            {
                TextWrapping = TextWrapping.Wrap
            };
            tb.SetBinding(TextBlock.TextProperty,
                new Binding()
                {
                    Path = new System.Windows.PropertyPath(nameof(DynamicString.DisplayText)),
                    Source = text
                });
            tooltip.Content = tb;
            return tooltip;
        }

        public static ExtendedToolTip CreateToolTip(RibbonItemTooltip info)
        {
            // Converts ribbon tooltip data by passing its Header and Body to the binding overload.
            return CreateToolTip(info.Header, info.Body);
        }
    }
}
