// Stands in for Xceed.Wpf.Toolkit's ColorPicker (Extended WPF Toolkit): a choice of the named colours as a plain WPF drop-down.
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Shapes;

[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/toolkit", "Xceed.Wpf.Toolkit")]

namespace Xceed.Wpf.Toolkit
{
    /// <summary>
    /// Lets the user choose a colour among the named colours (<see cref="Colors"/>); <see cref="SelectedColor"/> is the colour chosen.
    /// </summary>
    public class ColorPicker : ComboBox
    {
        public static readonly DependencyProperty SelectedColorProperty = DependencyProperty.Register(
            nameof(SelectedColor), typeof(Color?), typeof(ColorPicker),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnSelectedColorChanged));

        public static readonly RoutedEvent SelectedColorChangedEvent = EventManager.RegisterRoutedEvent(
            nameof(SelectedColorChanged), RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<Color?>), typeof(ColorPicker));

        /// <summary>
        /// Unlike Xceed's ColorPicker, which is a popup control that accepts any colour, this stub
        /// is a ComboBox offering only the public static Colors properties. A SelectedColor that is
        /// not among them keeps the previous item selected.
        /// </summary>
        public ColorPicker()
        {
            foreach (var property in typeof(Colors).GetProperties(BindingFlags.Public | BindingFlags.Static))
            {
                var color = (Color)property.GetValue(null);
                Items.Add(new ComboBoxItem
                {
                    Tag = color,
                    Content = new StackPanel
                    {
                        Orientation = Orientation.Horizontal,
                        Children =
                        {
                            new Rectangle { Width = 16, Height = 12, Fill = new SolidColorBrush(color), Stroke = Brushes.Gray, Margin = new Thickness(0, 0, 6, 0) },
                            new TextBlock { Text = property.Name }
                        }
                    }
                });
            }
        }

        public Color? SelectedColor
        {
            get => (Color?)GetValue(SelectedColorProperty);
            set => SetValue(SelectedColorProperty, value);
        }

        public event RoutedPropertyChangedEventHandler<Color?> SelectedColorChanged
        {
            add => AddHandler(SelectedColorChangedEvent, value);
            remove => RemoveHandler(SelectedColorChangedEvent, value);
        }

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            if (SelectedItem is ComboBoxItem { Tag: Color color })
            {
                SelectedColor = color;
            }
        }

        private static void OnSelectedColorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var picker = (ColorPicker)d;
            var color = (Color?)e.NewValue;
            var item = picker.Items.OfType<ComboBoxItem>().FirstOrDefault(i => color != null && (Color)i.Tag == color.Value);
            if (item != null)
            {
                picker.SelectedItem = item;
            }

            picker.RaiseEvent(new RoutedPropertyChangedEventArgs<Color?>((Color?)e.OldValue, color, SelectedColorChangedEvent));
        }
    }
}
