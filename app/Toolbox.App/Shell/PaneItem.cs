/*
 * Wraps one view in an Expander that the side panel places, keeping the bare view apart so that
 * Pane.Views can return it.
 */
using System.Windows;
using System.Windows.Controls;
using RENDALOR.Localization;
using Toolbox.Infrastructure.SidePanel;

namespace Toolbox.App.Shell
{
    /// <summary>
    /// A view of a pane, under its caption in an expander.
    /// </summary>
    public class PaneItem : IPaneItem
    {
        private DynamicString caption;

        public PaneItem(DynamicString caption, FrameworkElement content, bool isExpanded)
        {
            Content = content;
            View = new Expander { Content = content, IsExpanded = isExpanded };
            // Set after View exists, because the Caption setter writes the header into the
            // Expander.
            Caption = caption;
        }

        internal FrameworkElement Content { get; }

        internal Expander View { get; }

        public bool Visible
        {
            get => View.Visibility == Visibility.Visible;
            // Collapsed rather than Hidden, so a hidden item takes no room in the panel.
            set => View.Visibility = value ? Visibility.Visible : Visibility.Collapsed;
        }

        public DynamicString Caption
        {
            get => this.caption;
            set
            {
                this.caption = value;
                View.Header = value?.DisplayText;
            }
        }
    }
}
