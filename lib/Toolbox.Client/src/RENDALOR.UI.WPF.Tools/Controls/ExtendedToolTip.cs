/*
 * A tool tip whose template is built in code: a bold HeaderText with HotKeyText beside it, above
 * the tool tip's usual content, all inside a border that takes the tool tip's background, border
 * brush, border thickness and padding. The three dependency properties hold the two texts and the
 * help key. The template binds the texts through TemplatedParent, so setting them on an instance
 * updates what it shows. HelpKey is only stored here and defaults to Key.None.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace RENDALOR.UI.WPF.Tools.Controls
{
    /// <summary>
    /// A tool tip with a bold header line (followed by the hot key text) above its content.
    /// </summary>
    public class ExtendedToolTip : ToolTip
    {
        public static readonly DependencyProperty HeaderTextProperty =
            DependencyProperty.Register(nameof(HeaderText), typeof(string), typeof(ExtendedToolTip));

        public static readonly DependencyProperty HotKeyTextProperty =
            DependencyProperty.Register(nameof(HotKeyText), typeof(string), typeof(ExtendedToolTip));

        public static readonly DependencyProperty HelpKeyProperty =
            DependencyProperty.Register(nameof(HelpKey), typeof(Key), typeof(ExtendedToolTip), new PropertyMetadata(Key.None));

        /// <summary>
        /// Built once and shared by every instance; each tool tip gets its own elements when the
        /// factory tree is applied to it.
        /// </summary>
        private static readonly ControlTemplate HeaderedTemplate = CreateTemplate();

        public ExtendedToolTip()
        {
            // As a local value, this template overrides any Template a style sets for the tool
            // tip.
            Template = HeaderedTemplate;
        }

        public string HeaderText
        {
            get { return (string)GetValue(HeaderTextProperty); }
            set { SetValue(HeaderTextProperty, value); }
        }

        /// <summary>
        /// Gets or sets the shortcut of the command, shown after the header.
        /// </summary>
        public string HotKeyText
        {
            get { return (string)GetValue(HotKeyTextProperty); }
            set { SetValue(HotKeyTextProperty, value); }
        }

        /// <summary>
        /// Gets or sets the key that opens the help of the element while the tool tip is shown.
        /// </summary>
        public Key HelpKey
        {
            get { return (Key)GetValue(HelpKeyProperty); }
            set { SetValue(HelpKeyProperty, value); }
        }

        private static ControlTemplate CreateTemplate()
        {
            var header = new FrameworkElementFactory(typeof(TextBlock));
            // TemplatedParent resolves to the tool tip that uses the template, so the header
            // follows that instance's HeaderText.
            header.SetBinding(TextBlock.TextProperty, new Binding(nameof(HeaderText)) { RelativeSource = RelativeSource.TemplatedParent });
            header.SetValue(TextBlock.FontWeightProperty, FontWeights.Bold);

            var hotKey = new FrameworkElementFactory(typeof(TextBlock));
            hotKey.SetBinding(TextBlock.TextProperty, new Binding(nameof(HotKeyText)) { RelativeSource = RelativeSource.TemplatedParent });

            var headerLine = new FrameworkElementFactory(typeof(StackPanel));
            headerLine.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);
            // The bottom margin of 4 keeps the header line apart from the content below it.
            headerLine.SetValue(FrameworkElement.MarginProperty, new Thickness(0, 0, 0, 4));
            headerLine.AppendChild(header);
            headerLine.AppendChild(hotKey);

            var panel = new FrameworkElementFactory(typeof(StackPanel));
            panel.AppendChild(headerLine);
            // A ContentPresenter in a control template shows the templated control's Content by
            // default, so this shows the tool tip's usual content.
            panel.AppendChild(new FrameworkElementFactory(typeof(ContentPresenter)));

            var border = new FrameworkElementFactory(typeof(Border));
            // The template bindings pass these four properties, as set on the tool tip, on to the
            // border.
            border.SetValue(Border.BackgroundProperty, new TemplateBindingExtension(BackgroundProperty));
            border.SetValue(Border.BorderBrushProperty, new TemplateBindingExtension(BorderBrushProperty));
            border.SetValue(Border.BorderThicknessProperty, new TemplateBindingExtension(BorderThicknessProperty));
            border.SetValue(Border.PaddingProperty, new TemplateBindingExtension(PaddingProperty));
            border.AppendChild(panel);

            return new ControlTemplate(typeof(ExtendedToolTip)) { VisualTree = border };
        }
    }
}
