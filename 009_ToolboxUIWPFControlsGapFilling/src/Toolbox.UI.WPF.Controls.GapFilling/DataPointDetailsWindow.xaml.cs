/*
 * A window for data point details that closes when Escape is pressed and lets callers switch its
 * title between a loading text and a ready text.
 */
namespace Toolbox.UI.WPF.Controls.GapFilling
{
    using System.Windows;
    using System.Windows.Input;
    using RENDALOR.Localization;
    using Toolbox.UI.WPF.Controls.GapFilling.Properties;
    
    /// <summary>
    /// Interaction logic for DataPointDetailsWindow.xaml.
    /// </summary>
    public partial class DataPointDetailsWindow : Window
    {
        public DataPointDetailsWindow()
        {
            this.InitializeComponent();
            this.KeyDown += this.OnHandlerKeyDown;
        }

        private void OnHandlerKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                // Marking the key handled stops the Escape press from routing further before the
                // window closes.
                e.Handled = true;
                this.Close();
            }
        }
            
        /// <summary>
        /// The dots are appended unchanged, so calling this with ".", ".." and "..." in turn
        /// rewrites the title each time.
        /// </summary>
        public void SetLoading(string dots)
        {
            this.Title = Lang.ResourceManager.Translate("DataPointsLabel") + " " + Lang.ResourceManager.Translate("DataPointDetailsLoadingTitle") + dots;
        }

        public void SetReady()
        {
            this.Title = Lang.ResourceManager.Translate("DataPointsLabel");
        }
    }
}
