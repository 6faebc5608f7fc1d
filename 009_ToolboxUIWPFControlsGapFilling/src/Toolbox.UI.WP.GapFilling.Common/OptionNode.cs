using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using RENDALOR.Localization;

namespace Toolbox.UI.WP.GapFilling.Common
{
    /// <summary>
    /// A node of the options tree of a gap filling session: a group of options or an option that runs its command.
    /// An option that can be activated is a toggle whose command runs while it is active.
    /// </summary>
    public class OptionNode : INotifyPropertyChanged
    {
        private readonly DynamicString _caption;
        private bool? _isSelected = false;
        private bool _isActive;
        private bool _isActivated;

        public OptionNode(DynamicString caption, string description)
        {
            _caption = caption;
            Description = description;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Gets the shown name of the option.
        /// </summary>
        public string Name => _caption.DisplayText;

        /// <summary>
        /// Gets the key of the option's description.
        /// </summary>
        public string Description { get; }

        /// <summary>
        /// Gets or sets the help page of the option.
        /// </summary>
        public string HelpTopic { get; set; }

        /// <summary>
        /// Gets or sets what the option does.
        /// </summary>
        public ICommand CommandAction { get; set; }

        public ObservableCollection<OptionNode> Children { get; } = new ObservableCollection<OptionNode>();

        /// <summary>
        /// Gets or sets a value indicating whether the option is a toggle.
        /// </summary>
        public bool CanBeActivated { get; set; }

        public bool? IsSelected
        {
            get => _isSelected;
            set { _isSelected = value; OnPropertyChanged(); }
        }

        public bool IsActive
        {
            get => _isActive;
            set { _isActive = value; OnPropertyChanged(); }
        }

        public bool IsActivated
        {
            get => _isActivated;
            set { _isActivated = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// Gets a value indicating whether the option can run now.
        /// </summary>
        public bool IsEnabled => CommandAction == null || CommandAction.CanExecute(null);

        /// <summary>
        /// Asks again whether the option can run.
        /// </summary>
        public void Refresh()
        {
            OnPropertyChanged(nameof(IsEnabled));
            foreach (var child in Children)
            {
                child.Refresh();
            }
        }

        public override string ToString() => Name;

        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
