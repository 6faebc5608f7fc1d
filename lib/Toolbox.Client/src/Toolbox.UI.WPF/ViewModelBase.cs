using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Toolbox.UI.WPF
{
    /// <summary>
    /// Base of the view models of the WPF controls: raises PropertyChanged.
    /// </summary>
    public abstract class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
