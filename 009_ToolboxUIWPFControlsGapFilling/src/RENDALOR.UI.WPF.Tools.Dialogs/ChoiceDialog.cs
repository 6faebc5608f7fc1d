using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using RENDALOR.UI.WPF.Controls.UoM.SelectConvertUnit;
using RENDALOR.UoM.Interfaces;

namespace RENDALOR.UI.WPF.Tools.Dialogs
{
    /// <summary>
    /// Lets the user choose one of the items (<see cref="Choice"/>); controls can be added below the list
    /// (<see cref="Footer"/>) and beside OK and Cancel (<see cref="Buttons"/>).
    /// </summary>
    public class ChoiceDialog : Window
    {
        private readonly TextBlock _message = new TextBlock { Margin = new Thickness(5), TextWrapping = TextWrapping.Wrap };
        private readonly StackPanel _footer = new StackPanel { Margin = new Thickness(5) };
        private readonly StackPanel _buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };

        public ChoiceDialog(IEnumerable<object> items, object selected)
            : this(items, selected, string.Empty)
        {
        }

        public ChoiceDialog(IEnumerable<object> items, object selected, string groupMessage)
        {
            ViewModel = new ChoiceViewModel { Choice = selected };
            GroupMessage = groupMessage;
            var list = new ListBox { ItemsSource = items.ToList(), Margin = new Thickness(5), MinHeight = 120 };
            list.SetBinding(System.Windows.Controls.Primitives.Selector.SelectedItemProperty, new Binding(nameof(ChoiceViewModel.Choice)) { Source = ViewModel, Mode = BindingMode.TwoWay });

            var ok = new Button { Content = "OK", IsDefault = true, MinWidth = 75, Margin = new Thickness(5) };
            ok.Click += (s, e) => DialogResult = ViewModel.Choice != null;
            _buttons.Children.Add(ok);
            _buttons.Children.Add(new Button { Content = "Cancel", IsCancel = true, MinWidth = 75, Margin = new Thickness(5) });

            DockPanel.SetDock(_message, Dock.Top);
            DockPanel.SetDock(_buttons, Dock.Bottom);
            DockPanel.SetDock(_footer, Dock.Bottom);
            Content = new DockPanel { Children = { _message, _buttons, _footer, list } };
            SizeToContent = SizeToContent.Height;
            Width = 400;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
        }

        /// <summary>
        /// Gets what the dialog's controls bind to (its <see cref="ChoiceViewModel.Choice"/>).
        /// </summary>
        public ChoiceViewModel ViewModel { get; }

        public object Choice => ViewModel.Choice;

        /// <summary>
        /// Gets or sets the text above the items.
        /// </summary>
        public string GroupMessage
        {
            get => _message.Text;
            set => _message.Text = value ?? string.Empty;
        }

        public UIElementCollection Footer => _footer.Children;

        public UIElementCollection Buttons => _buttons.Children;

        /// <summary>
        /// Lets the user choose another unit of the family of the chosen item's unit (its "Unit").
        /// </summary>
        public void ChooseUnit()
        {
            var property = ViewModel.Choice?.GetType().GetProperty("Unit");
            if (property?.GetValue(ViewModel.Choice) is not IUnitInfo unit)
            {
                return;
            }

            var window = new SelectDefaultUnitWindow(unit, unit) { Owner = this };
            if (window.ShowDialog() == true && window.SelectedToUnit != null && property.CanWrite)
            {
                property.SetValue(ViewModel.Choice, window.SelectedToUnit);
                ViewModel.Refresh();
            }
        }
    }

    /// <summary>
    /// The item chosen in a <see cref="ChoiceDialog"/>.
    /// </summary>
    public class ChoiceViewModel : INotifyPropertyChanged
    {
        private object _choice;

        public event PropertyChangedEventHandler PropertyChanged;

        public object Choice
        {
            get => _choice;
            set { _choice = value; Refresh(); }
        }

        public void Refresh() => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Choice)));
    }
}
