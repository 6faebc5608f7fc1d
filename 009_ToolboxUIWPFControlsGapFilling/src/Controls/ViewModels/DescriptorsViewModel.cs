/*
 * Exposes a DescriptorsView's active and possible descriptor collections for binding, and mirrors
 * the selected active descriptor back into that view. LoadView must run before the selection is
 * set, because the setter writes through View. Each setter raises PropertyChanged so bound
 * controls refresh.
 */
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using Toolbox.UI.WPF.Controls.GapFilling.GraphDrawing.ViewModels;
using Prism.Commands;
using System.Windows.Input;
using System.Windows.Data;
using Toolbox.UI.WPF.Controls.GapFilling.Models;

namespace Toolbox.UI.WPF.Controls.GapFilling.ViewModels
{
    /// <summary>
    /// NonShared means every import receives its own instance, so each view model holds the state
    /// of the one view it loaded.
    /// </summary>
    [Export(typeof(DescriptorsViewModel)), PartCreationPolicy(CreationPolicy.NonShared)]
    public class DescriptorsViewModel : StateControl
    {
        private ObservableCollection<Descriptor> _activeDescriptors;
        private ObservableCollection<Descriptor> _possibleDescriptors;
        private DescriptorsView _view;
        private Descriptor _selectedActiveDescriptor;

        public ICommand FilterCommand
        {
            get;
            set;
        }

        public ICommand ActivateCommand
        {
            get;
            set;
        }

        public ObservableCollection<Descriptor> ActiveDescriptors
        {
            get
            {
                return this._activeDescriptors;
            }
            set
            {
                this._activeDescriptors = value;
                this.OnPropertyChanged(nameof(ActiveDescriptors));
            }
        }

        public ObservableCollection<Descriptor> PossibleDescriptors
        {
            get
            {
                return this._possibleDescriptors;
            }
            set
            {
                this._possibleDescriptors = value;
                this.OnPropertyChanged(nameof(PossibleDescriptors));
            }
        }

        public Descriptor SelectedActiveDescriptor
        {
            get
            {
                return this._selectedActiveDescriptor;
            }
            set
            {
                this._selectedActiveDescriptor = value;
                // Throws NullReferenceException if LoadView has not supplied a View yet.
                this.View.SelectedActiveDescriptor = value;
                this.OnPropertyChanged(nameof(SelectedActiveDescriptor));
            }
        }

        public DescriptorsView View
        {
            get
            {
                return this._view;
            }
            set
            {
                this._view = value;
                OnPropertyChanged(nameof(View));
            }
        }

        public DescriptorsViewModel()
        {
            this.FilterCommand = new DelegateCommand(ApplyFilter);
        }

        public void LoadView(DescriptorsView view)
        {
            // The collection references are shared with the view, so items added or removed
            // through either side show up in both.
            this.ActiveDescriptors = view.ActiveDescriptors;
            this.PossibleDescriptors = view.PossibleDescriptors;
            this.View = view;
        }

        private void ApplyFilter()
        {
            // The default view is shared by every binding to PossibleDescriptors, so a filter set
            // here applies to all controls showing that collection.
            var viewSource = CollectionViewSource.GetDefaultView(this.PossibleDescriptors);

            viewSource.Filter = item => true;
        }
    }
}
