using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace RENDALOR.UI.WPF.Tools.Decorators.Models
{
    /// <summary>
    /// The state of a master view's decorator: the grouping, sorting and highlighting options offered
    /// and the ones in use. The master view follows the property changes and <see cref="UpdateRequested"/>.
    /// </summary>
    public class MasterViewDecoratorState : INotifyPropertyChanged
    {
        private bool isVisible;
        private bool isEnabled = true;
        private MasterViewGroupOption currentGroupingOption;
        private MasterViewSortOption currentSortingOption;
        private MasterViewHighlightOption currentHighlightingOption;

        public MasterViewDecoratorState()
            : this(Guid.Empty)
        {
        }

        public MasterViewDecoratorState(Guid id)
        {
            Id = id;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raised by <see cref="Update"/>: the master view recomputes what the options say.
        /// </summary>
        public event EventHandler<MasterViewUpdateOptions> UpdateRequested;

        /// <summary>
        /// Gets the id of the master view (see IMasterViewOptionHost).
        /// </summary>
        public Guid Id { get; }

        /// <summary>
        /// Gets or sets a value indicating whether the decorator (the option bar) is shown.
        /// </summary>
        public bool IsVisible
        {
            get { return this.isVisible; }
            set { SetField(ref this.isVisible, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the user can change the options.
        /// </summary>
        public bool IsEnabled
        {
            get { return this.isEnabled; }
            set { SetField(ref this.isEnabled, value); }
        }

        public ObservableCollection<MasterViewGroupOption> GroupingOptions { get; } = new ObservableCollection<MasterViewGroupOption>();

        public ObservableCollection<MasterViewSortOption> SortingOptions { get; } = new ObservableCollection<MasterViewSortOption>();

        public ObservableCollection<MasterViewHighlightOption> HighlightingOptions { get; } = new ObservableCollection<MasterViewHighlightOption>();

        public MasterViewGroupOption CurrentGroupingOption
        {
            get { return this.currentGroupingOption; }
            set { SetField(ref this.currentGroupingOption, value); }
        }

        public MasterViewSortOption CurrentSortingOption
        {
            get { return this.currentSortingOption; }
            set { SetField(ref this.currentSortingOption, value); }
        }

        public MasterViewHighlightOption CurrentHighlightingOption
        {
            get { return this.currentHighlightingOption; }
            set { SetField(ref this.currentHighlightingOption, value); }
        }

        /// <summary>
        /// Asks the master view to recompute its items (for instance after an option got new data).
        /// </summary>
        public void Update(MasterViewUpdateOptions options)
        {
            UpdateRequested?.Invoke(this, options);
        }

        private void SetField<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            if (Equals(field, value))
            {
                return;
            }

            field = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
