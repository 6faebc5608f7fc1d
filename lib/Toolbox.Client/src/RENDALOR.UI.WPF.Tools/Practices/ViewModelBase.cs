using System.ComponentModel;

namespace RENDALOR.UI.WPF.Tools.Practices
{
    /// <summary>
    /// Base of view models: tells the bound views that a property changed.
    /// </summary>
    public abstract class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
