using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using RENDALOR.Localization;
using Toolbox.Infrastructure.Ribbon;

namespace Toolbox.App.Shell
{
    /// <summary>
    /// The panels at the right end of the ribbon's tab strip: the action buttons (undo, redo, about, stop, ...),
    /// the action labels and the copyright.
    /// </summary>
    public class RibbonExtraPanels : IRibbonExtraPanels
    {
        private readonly StackPanel buttons = new StackPanel { Orientation = Orientation.Horizontal };
        private readonly TextBlock copyright = new TextBlock { VerticalAlignment = VerticalAlignment.Center, Margin = new Thickness(4, 0, 4, 0) };

        public RibbonExtraPanels()
        {
            // An ItemsPanelTemplate is built from a factory, so the labels row is described here
            // as a horizontal StackPanel rather than created directly.
            var labelsPanel = new FrameworkElementFactory(typeof(StackPanel));
            labelsPanel.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);
            var labels = new ItemsControl
            {
                ItemsSource = ActionLabelsPanel,
                ItemsPanel = new ItemsPanelTemplate(labelsPanel),
                VerticalAlignment = VerticalAlignment.Center
            };
            View = new StackPanel { Orientation = Orientation.Horizontal, Children = { labels, this.buttons, this.copyright } };
        }

        internal StackPanel View { get; }

        /// <summary>
        /// Write-only: the text goes straight into the TextBlock and is not kept.
        /// </summary>
        public string Copyright
        {
            set => this.copyright.Text = value;
        }

        public ObservableCollection<object> ActionLabelsPanel { get; } = new ObservableCollection<object>();

        public void AddActionButton(ICommand command, string artworkKey = null, string helpTopic = null, DynamicString tooltipTitle = null, DynamicString tooltipText = null)
        {
            // With no tooltip title the artwork key itself becomes the button text; with neither,
            // the button is empty.
            this.buttons.Children.Add(new Button
            {
                Content = tooltipTitle?.DisplayText ?? artworkKey,
                ToolTip = tooltipText?.DisplayText,
                Command = command,
                Margin = RibbonGroup.ItemMargin
            });
        }
    }
}
