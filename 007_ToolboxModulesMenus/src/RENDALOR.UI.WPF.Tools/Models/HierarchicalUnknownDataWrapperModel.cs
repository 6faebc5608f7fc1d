/*
 * Holds one tree node for binding. Data and IsExpanded raise PropertyChanged on every set, even
 * when the value is unchanged, while Children is an observable collection that reports its own
 * adds and removes.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace RENDALOR.UI.WPF.Tools.Models
{
    /// <summary>
    /// A node of a tree view: any data with its child nodes.
    /// </summary>
    public class HierarchicalUnknownDataWrapperModel : INotifyPropertyChanged
    {
        private object _data;
        private bool _isExpanded;

        public event PropertyChangedEventHandler PropertyChanged;

        public object Data
        {
            get => _data;
            set { _data = value; OnPropertyChanged(); }
        }

        public bool IsExpanded
        {
            get => _isExpanded;
            set { _isExpanded = value; OnPropertyChanged(); }
        }

        public ObservableCollection<HierarchicalUnknownDataWrapperModel> Children { get; } = new ObservableCollection<HierarchicalUnknownDataWrapperModel>();

        /// <summary>
        /// CallerMemberName fills in the calling property's name, so the setters call this without
        /// an argument.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
