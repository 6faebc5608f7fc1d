/*
 * Shows statistics in a DataGrid whose columns are generated at run time. Setting DataSource to a
 * CartesianStatisticsView in the Statistics state builds a StatisticsViewModel and makes it the
 * DataContext. The DataContextChanged handler then rebuilds the grid columns from the first row's
 * name/value pairs.
 */
using System;
using System.Windows.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Toolbox.UI.WPF.Controls.GapFilling.Models;
using Toolbox.UI.WPF.Controls.GapFilling.Models.GapFillingModels;
using Toolbox.UI.WPF.Controls.GapFilling.ViewModels;

namespace Toolbox.UI.WPF.Controls.GapFilling
{
    /// <summary>
    /// Interaction logic for StatisticsControl.xaml
    /// </summary>
    public partial class StatisticsControl : UserControl
    {
        public GapFillingView DataSource
        {
            get { return (GapFillingView)GetValue(DataSourceProperty); }
            set { SetValue(DataSourceProperty, value); }
        }

        private static void OnDataSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Any other value, including null or a view in another state, leaves the current
            // DataContext and columns untouched.
            if (e.NewValue is CartesianStatisticsView statisticsView && statisticsView.StateViews == RENDALOR.Toolbox.CS.Declarations.GapFilling.Views.EnGfStateViewTypes.Statistics)
            {
                if (d is StatisticsControl control)
                {
                    control.DataContext = new StatisticsViewModel(statisticsView.Data, statisticsView.Rows, statisticsView.Columns, statisticsView.CalculateQ2Command);
                }
            }
        }

        // Using a DependencyProperty as the backing store for DataSource.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty DataSourceProperty = DependencyProperty.Register("DataSource", typeof(GapFillingView), typeof(StatisticsControl), new PropertyMetadata(null, OnDataSourceChanged));

        public StatisticsControl()
        {
            InitializeComponent();
            // Any later DataContext assignment, including the one made in OnDataSourceChanged,
            // rebuilds the columns.
            this.DataContextChanged += OnDataContextChanged;
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            StatisticsViewModel viewModel = this.DataContext as StatisticsViewModel;
            // A DataContext that is not a StatisticsViewModel returns before the clear, so the
            // existing columns stay.
            if (viewModel == null)
                return;

            // Columns are cleared before the empty-data checks, so a view model without rows
            // leaves an empty grid rather than stale headers.
            this.statisticsGrid.Columns.Clear();

            // No data in the view-model, return
            if (!viewModel.NameValuePairLists.Any())
            {
                return;
            }

            // Grab first entry to get to the column-names
            NameValuePairList firstNvpList = viewModel.NameValuePairLists.FirstOrDefault();

            // No statistics available, stop here
            if (firstNvpList == null)
                return;

            // Create Boundfields on the fly
            foreach (var column in firstNvpList.NameValuePairs.Select((nvp, i) => new { nvp.Name, Index = i }).ToArray())
            {
                // The path is index based: the third pair gets "NameValuePairs[2].Value". Every
                // row must therefore list its pairs in the same order as the first row, or values
                // land under the wrong headers.
                Binding binding = new Binding($"NameValuePairs[{ column.Index }].Value");
                this.statisticsGrid.Columns.Add(new DataGridTextColumn() { IsReadOnly = true, MinWidth = 150, Header = column.Name, Binding = binding });
            }
        }
    }
}
