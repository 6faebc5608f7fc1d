namespace Toolbox.UI.WPF.Controls.GapFilling
{
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using OxyPlot.Wpf;
    using Toolbox.UI.WPF.Controls.GapFilling.Models;
    using Toolbox.UI.WPF.Controls.GapFilling.Models.GapFillingModels;
    using RENDALOR.Localization;
    using Toolbox.UI.WPF.Controls.GapFilling.Properties;


    /// <summary>
    /// Interaction logic for DataPointDetailsView.xaml.
    /// </summary>
    public partial class DataPointDetailsView : UserControl
    {
        public DataPointDetailsView()
        {
            this.InitializeComponent();

            // The handler is subscribed after InitializeComponent because EndpointGrid exists only
            // from then on. Generated headers are property names, so only the column built from
            // the EndpointReference property is renamed, and every other column keeps its property
            // name.
            this.EndpointGrid.AutoGeneratingColumn += (sender, args) =>
            {
                if ((string)args.Column.Header == "EndpointReference")
                {
                    args.Column.Header = Lang.ResourceManager.Translate("EndpointSource.EndpointReference.Endpoint.Reference");
                }
            };
        }

        public IEnumerable<DataPointStructure> DataSource
        {
            get { return (IEnumerable<DataPointStructure>)GetValue(DataSourceProperty); }
            set { SetValue(DataSourceProperty, value); }
        }

        /// <summary>
        /// The default value is null and there is no change callback, so setting DataSource only
        /// updates whatever is bound to it.
        /// </summary>
        public static readonly DependencyProperty DataSourceProperty = DependencyProperty.Register(
            nameof(DataSource),
            typeof(IEnumerable<DataPointStructure>),
            typeof(DataPointDetailsView),
            new PropertyMetadata(null));
    }
}
