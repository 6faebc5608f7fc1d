/*
 * Hosts a chart for a gap-filling view and links chart selection to data matrix markups. When
 * DataSource changes, the old chart view loses its selection callback and the color helper is
 * detached. The new view's descriptor is then loaded into ChartControl on the dispatcher, and a
 * fresh BinColorHelper is attached for color changes and chemical export. Selecting chart columns
 * publishes an event that marks those columns' chemicals in the list. Services are resolved lazily
 * through the service locator.
 */
namespace Toolbox.UI.WPF.Controls.GapFilling
{
    using System;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using CommonServiceLocator;
    using OxyPlot.Wpf;
    using Prism.Events;
    using Toolbox.Infrastructure;
    using Toolbox.Infrastructure.Events;
    using Toolbox.Infrastructure.Events.EventArgs;
    using Toolbox.Infrastructure.Services;
    using Toolbox.UI.WPF.Controls.GapFilling.Charts;
    using Toolbox.UI.WPF.Controls.GapFilling.Charts.EndpointVsEndpoint;
    using Toolbox.UI.WPF.Controls.GapFilling.Models.GapFillingModels;
  
    /// <summary>
    /// Interaction logic for AbstractChartStubControl.xaml.
    /// </summary>
    public partial class AbstractChartStubControl : UserControl
    {
        /// <summary>
        /// This helper is recreated for every chart that loads and stays null until the first chart
        /// view loads, so the menu handlers need a chart to have been loaded.
        /// </summary>
        private BinColorHelper binColorHelper;
        /// <summary>
        /// Lazy wrappers delay the service locator lookup until a service is first used, not when
        /// the control is constructed.
        /// </summary>
        private Lazy<IEventAggregator> EventAggregator;
        private Lazy<object> MainDataMatrix;
        private Lazy<IDialogService> DialogService;
        
        public static readonly DependencyProperty DataSourceProperty = 
            DependencyProperty.Register(
                nameof(DataSource),
                typeof(GapFillingView),
                typeof(AbstractChartStubControl),
                new PropertyMetadata(null, DataSourceChangedCallback));
        
        static AbstractChartStubControl()
        {
        }
            
        public AbstractChartStubControl()
        {
            EventAggregator = new Lazy<IEventAggregator>(() => ServiceLocator.Current.GetInstance<IEventAggregator>());
            MainDataMatrix = new Lazy<object>(() => ServiceLocator.Current.GetInstance<IMainDataMatrix>());
            DialogService = new Lazy<IDialogService>(() => CommonServiceLocator.ServiceLocator.Current.GetInstance<IDialogService>());

            this.InitializeComponent();
            
            // Subscribed after InitializeComponent because ChartControl is created by it.
            ChartControl.SelectionChanged += this.ChartControl_OnSelectionChanged;
        }
        
        private void ChartControl_OnSelectionChanged(object sender, General.Charts.ChartSelectionChangedEventArgs e)
        {
            // Only chart views with a descriptor take part, and any other view makes the selection
            // a no-op.
            if (!(this.DataSource is AbstractChartView chartView) || chartView.ChartDescriptor == null)
                return;
        
            // The set removes duplicates: selected columns holding chemicals A, B and B, C publish
            // just A, B and C.
            var data = new System.Collections.Generic.HashSet<Guid>();
        
            // Only EE_Column objects contribute, and any other chart object is ignored.
            foreach (var chartObject in chartView.ChartDescriptor)
            {
                if (chartObject is EE_Column column)
                {
                    if (e.SelectedContextIds.Contains(column.ContextId))
                    {
                        foreach (var point in column.Points)
                        {
                            data.Add(point.ChemId);
                        }
                    }
                }
            }
        
            var dataMatrixMarkupArgs = new DataMatrixMarkupArgs
            {
                Action = MarkupAction.MarkChemicals,
                ChemicalListId = chartView.List.Id,
                ChemicalIDs = data,
                Brush = DataMatrixMarkupArgs.GapFillingChemicalBrush
            };
            
            // The event is published even when no selected column matched, in which case it
            // carries an empty set.
            this.EventAggregator.Value.GetEvent<DataMatrixMarkupOperationEvent>().Publish(dataMatrixMarkupArgs);
        }
        
        /// <summary>
        /// Publishes a clear-markups event for the current view's chemical list and does nothing if
        /// the view is not a chart view.
        /// </summary>
        private void ResetMarkup()
        {
            if (!(this.DataSource is AbstractChartView chartView))
                return;
            
            var dataMatrixMarkupArgs = new DataMatrixMarkupArgs
            {
                Action = MarkupAction.ClearMarkups,
                ChemicalListId = chartView.List.Id
            };

            EventAggregator.Value.GetEvent<DataMatrixMarkupOperationEvent>().Publish(dataMatrixMarkupArgs);
        }   

        public GapFillingView DataSource
        {
            get { return (GapFillingView)GetValue(DataSourceProperty); }
            set { SetValue(DataSourceProperty, value); }
        }

        private static void DataSourceChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as AbstractChartStubControl).AnimatedCallback(e.OldValue);
        }

        /// <summary>
        /// The callback runs after the property has changed, so DataSource already holds the new
        /// view while oldView is the previous one.
        /// </summary>
        private async void AnimatedCallback(object oldView)
        {
            if (oldView is AbstractChartView abstractChartView)
            {
                // Clearing the old view's callback stops it from driving selection in this
                // control.
                abstractChartView.SelectContextObjects = null;
                if (this.binColorHelper != null)
                {
                    this.binColorHelper.Detach();
                }
            }

            if (this.DataSource is AbstractChartView newView)
            {
                await Dispatcher.InvokeAsync(
                    async () =>
                    {
                        // For EE_Chart descriptors, loading is delayed by 100 ms, while other
                        // descriptor types load at once.
                        if (newView.ChartDescriptor is EE_Chart)
                        {
                            await System.Threading.Tasks.Task.Delay(100);
                        }
                        
                        // The callback is set before the chart loads, so the view can call back
                        // into SelectContextObjects as soon as it has a chart.
                        newView.SelectContextObjects = SelectContextObjects;
                        
                        var chartUi = this.ChartControl.Load(newView.ChartDescriptor);
                        
                        var contextMenu = this.FindResource("ContextMenu") as ContextMenu;

                        // The cast requires the loaded chart UI to be a PlotView, and any other
                        // type throws here.
                        this.binColorHelper = new BinColorHelper((PlotView)chartUi.ChartUI, this.DialogService.Value, contextMenu);

                        this.binColorHelper.Attach();
                    });
            }
        }

        /// <summary>
        /// Markups are cleared before the chart selection changes, so earlier highlighted chemicals
        /// do not linger.
        /// </summary>
        private void SelectContextObjects(System.Collections.Generic.IEnumerable<int> contextIds)
        {
            this.ResetMarkup();
            
            ChartControl.SelectContextObjects(contextIds);
        }
        
        private void ExportChemicals_OnClick(object sender, RoutedEventArgs e)
        {
            var view = this.DataSource as AbstractChartView;
            
            // This assumes the data source is a chart view and that binColorHelper was created by
            // an earlier load.
            this.binColorHelper.ExportChemicals_OnClick(view.ChartDescriptor);
        }

        private void ChangeColorMenuItem_OnClick(object sender, RoutedEventArgs e)
        {
            this.binColorHelper.ChangeColorMenuItem_OnClick();
        }

        private void RevertDefaultColorMenuItem_OnClick(object sender, RoutedEventArgs e)
        {
            this.binColorHelper.RevertDefaultColorMenuItem_OnClick();
        }
    }
}
