/*
 * Handles right-clicks on column items of an OxyPlot chart and carries out the context-menu
 * actions: recoloring the clicked category or exporting the chemicals of the clicked bin. Attach
 * subscribes to the plot model's MouseDown, and a right-click on a ColumnContextItem stores that
 * item in a field that all three menu handlers then read, so a handler only works after such a
 * click. Color changes go through SetColor, which updates the shared category color map, the
 * series fill and each item of the series.
 */
namespace Toolbox.UI.WPF.Controls.GapFilling.Charts
{
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;

    using CommonServiceLocator;

    using Infrastructure.Services;

    using Prism.Events;

    using Toolbox.Infrastructure;
    using Toolbox.Infrastructure.Events;
    using Toolbox.Infrastructure.Events.EventArgs;

    using RENDALOR.Toolbox.Charts.Helpers;
    using RENDALOR.Localization;

    using RENDALOR.UI.WPF.Tools.Dialogs;

    using RENDALOR.Toolbox.CS.Declarations.Charts;

    using OxyPlot;
    using OxyPlot.Series;
    using OxyPlot.Wpf;
    using System.ComponentModel.Composition.Hosting;

    using Toolbox.UI.WPF.Controls.GapFilling.Properties;

    using PlotView = OxyPlot.Wpf.PlotView;

    public class BinColorHelper
    {
        private PlotView _plotView;

        /// <summary>
        /// Column item from the most recent right-click; it stays null until a column is
        /// right-clicked.
        /// </summary>
        private ColumnContextItem _menuItemContextItem;

        private IDialogService _windowService;

        private ContextMenu _contextMenu;

        public BinColorHelper(PlotView plotView, IDialogService dialogService, ContextMenu contextMenu)
        {
            _plotView = plotView;
            _windowService = dialogService;
            _contextMenu = contextMenu;
        }

        public void Attach()
        {
            // The plot's Model must already be set here, and Detach must run against the same
            // model to remove the handler.
            _plotView.Model.MouseDown += this.PlotViewOnMouseDown;
        }

        public void Detach()
        {
            _plotView.Model.MouseDown -= this.PlotViewOnMouseDown;
        }

        private void PlotViewOnMouseDown(object sender, OxyMouseDownEventArgs e)
        {
            if(e.HitTestResult == null)
                return;

            // The hit result is kept only when its item is a ColumnContextItem, so a non-null
            // colResult always has a non-null colItem.
            var colResult = e.HitTestResult.Item is ColumnContextItem ? e.HitTestResult : null;
            var colItem = colResult?.Item as ColumnContextItem;

            if (colItem != null && e.ChangedButton == OxyMouseButton.Right)
            {
                _menuItemContextItem = colItem;
                // The menu opens at the nearest hit point. Marking the event handled keeps the
                // plot from also processing the right-click.
                _contextMenu.PlacementRectangle = new Rect(new Point(colResult.NearestHitPoint.X, colResult.NearestHitPoint.Y), Size.Empty);
                _contextMenu.IsOpen = true;
                e.Handled = true;
            }
        }

        public void ExportChemicals_OnClick(ChartDescriptor cd)
        {
            var ioc = ServiceLocator.Current.GetInstance<CompositionContainer>();
            var exportService = ServiceLocator.Current.GetInstance<IToolboxDataMatrixExportService>();
            // Marking comes first so the export picks up this bin's chemicals rather than earlier
            // marks.
            MarkClickedBin(cd);
            exportService.ExportCurrentList();
        }

        /// <summary>
        /// Marks the chemicals of the clicked bin in the data matrix: the export takes the marked chemicals only.
        /// </summary>
        private void MarkClickedBin(ChartDescriptor cd)
        {
            var chemicals = ChartBins.ChemicalsOf(cd, _menuItemContextItem.CategoryIndex, _menuItemContextItem.Category);
            var list = ServiceLocator.Current.GetInstance<ICurrentUIStateService>().GetCurrentState().List;
            // Existing markups on the current list are cleared first, so afterwards only the
            // clicked bin's chemicals are marked.
            ServiceLocator.Current.GetInstance<IEventAggregator>().GetEvent<DataMatrixMarkupOperationEvent>().Publish(new DataMatrixMarkupArgs
            {
                Action = MarkupAction.ClearMarkups,
                ChemicalListId = list.Id
            });
            ServiceLocator.Current.GetInstance<IEventAggregator>().GetEvent<DataMatrixMarkupOperationEvent>().Publish(new DataMatrixMarkupArgs
            {
                Action = MarkupAction.MarkChemicals,
                ChemicalListId = list.Id,
                ChemicalIDs = chemicals,
                Brush = DataMatrixMarkupArgs.GapFillingChemicalBrush
            });
        }

        public void ChangeColorMenuItem_OnClick()
        {
            OkCancelDialog dialog = new OkCancelDialog
            {
                Height = 95,
                Width = 300,
                ConfirmExitDialogMessage = Lang.ResourceManager.Translate("Dialog.ReturnColor")
            };

            var picker = new Xceed.Wpf.Toolkit.ColorPicker();
            // The color is captured before any picking so it can be restored if the dialog is
            // cancelled.
            var currColor = _menuItemContextItem.OrigColor.ToColor();
            picker.SelectedColor = currColor;
            dialog.Content = picker;
            // Each picker change is applied at once through SetColor, giving a live preview while
            // the dialog is open.
            picker.SelectedColorChanged += PickerOnSelectedColorChanged;

            // A false result from the dialog undoes the preview by reapplying the captured color.
            // Confirming keeps the last picked color.
            if (!_windowService.ShowDialog(dialog, WindowStartupLocation.CenterOwner))
            {
                this.SetColor(currColor);
            }
        }

        public void RevertDefaultColorMenuItem_OnClick()
        {
            var key = _menuItemContextItem.Category;
            // Categories with no default color are left unchanged.
            if(!OxyPlotHelper.DefaultCategoryColors.ContainsKey(key))
                return;
            
            this.SetColor(OxyPlotHelper.DefaultCategoryColors[key]);
        }

        private void PickerOnSelectedColorChanged(object sender, RoutedPropertyChangedEventArgs<Color?> e)
        {
            var pickerColor = e.NewValue;
            // A null selection from the picker is ignored.
            if (pickerColor is not null)
                this.SetColor(pickerColor.Value);
        }

        private void SetColor(Color color)
        {
            // The color is stored per category in the shared map, so other code reading that map
            // sees the choice.
            OxyPlotHelper.CategoryColors[_menuItemContextItem.Category] = color;
            // Converts the color channel by channel, so a color of A=255, R=0, G=128, B=255
            // becomes the same ARGB OxyColor.
            var oxyColor = OxyColor.FromArgb(color.A, color.R, color.G, color.B);
            _menuItemContextItem.Series.FillColor = oxyColor;

            // Every item in the series is cast to ColumnContextItem. Updating OrigColor makes the
            // next color dialog start from this color.
            foreach (ColumnContextItem item in _menuItemContextItem.Series.ItemsSource)
            {
                item.OrigColor = oxyColor;
                (item as BarItem).Color = oxyColor;
            }
        }
    }
}
