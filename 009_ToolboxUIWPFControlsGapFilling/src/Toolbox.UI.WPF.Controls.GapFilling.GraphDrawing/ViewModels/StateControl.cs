using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Toolbox.UI.WPF.Controls.GapFilling.GraphDrawing.ViewModels
{
    /// <summary>
    /// Base of the view models of the gap filling controls: raises PropertyChanged.
    /// </summary>
    public abstract class StateControl : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
