using System.Windows.Controls;
using RENDALOR.UI.WPF.Tools.Dialogs;

namespace Toolbox.UI.WPF.Dialogs.SelectDataSource
{
    /// <summary>
    /// Why chemicals could not be loaded from a source.
    /// </summary>
    public enum LoadFromSourceError
    {
        DataSourceNotAvailable
    }

    /// <summary>
    /// Tells that a source could not be loaded; OK tries again.
    /// </summary>
    public class ChemicalListSourceErrorDialog : OkCancelDialog
    {
        public ChemicalListSourceErrorDialog(LoadFromSourceError error)
        {
            Error = error;
            Title = "Data source";
            RequestConfirmOnExit = false;
            Content = new TextBlock { Text = "The data source is not available. Choose OK to choose a data source again.", Margin = new System.Windows.Thickness(4) };
        }

        public LoadFromSourceError Error { get; }
    }
}
