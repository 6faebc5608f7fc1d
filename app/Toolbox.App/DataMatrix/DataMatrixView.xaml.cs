using System;
using System.Collections.Specialized;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using Prism.Events;
using Toolbox.Client;
using Toolbox.Client.Declarations;
using Toolbox.Client.Declarations.Events;
using Toolbox.Infrastructure;
using Toolbox.Infrastructure.Declarations;
using Toolbox.Infrastructure.Events;
using Toolbox.Infrastructure.Events.EventArgs;
using Toolbox.Infrastructure.MenuContexts;
using Toolbox.Infrastructure.Services;

namespace Toolbox.App.DataMatrix
{
    /// <summary>
    /// The data matrix in the shell's main area: the chemicals of the list selected in the document tree as columns, a
    /// depiction row (name, CAS number, SMILES), the rows of the CAS numbers and names and the rows of the endpoint tree
    /// with the chemicals' data; a right click on a cell shows the context menu of the depiction, row header or data cell.
    /// </summary>
    [Export(typeof(IMainDataMatrix))]
    public partial class DataMatrixView : UserControl, IMainDataMatrix, IPartImportsSatisfiedNotification
    {
        private DataMatrixModel model;

        public DataMatrixView()
        {
            InitializeComponent();
        }

        [Import]
        public IToolboxMenuService MenuService { get; set; }

        [Import]
        public IEventAggregator EventAggregator { get; set; }

        [Import]
        public IToolboxClientService ClientService { get; set; }

        public DataMatrixCell SelectedCell => this.model?.SelectedCell;

        /// <summary>
        /// Gets the selected data cell (a chemical's cell in a row), or null when a row header, the structure row or nothing is
        /// selected: the parts read the cell's chemical and row.
        /// </summary>
        DataMatrixCell IMainDataMatrix.SelectedCell => SelectedCell is { Chemical: not null, ResultProducer: not null } cell ? cell : null;

        /// <summary>
        /// Gets or sets the model of the list shown; setting another model shows it.
        /// </summary>
        public IDataMatrixSource DataSource
        {
            get => this.model;
            set => Show(value as DataMatrixModel);
        }

        /// <summary>
        /// Follows the list selected in the document tree, the client's changes of the lists and documents, and the data
        /// that a session task has changed (shown anew when the task ends).
        /// </summary>
        public void OnImportsSatisfied()
        {
            var client = (ToolboxClient)ClientService.Client;
            client.CurrentTaskChanged += (sender, e) =>
            {
                if (client.CurrentTask == null)
                {
                    Dispatcher.InvokeAsync(Build);
                }
            };
            EventAggregator.GetEvent<DocumentTreeSelectedChemicalListChangedEvent>()
                .Subscribe(list => Show(list == null ? null : new DataMatrixModel(list)), ThreadOption.UIThread);
            EventAggregator.GetEvent<ToolboxClientListChangedEvent>().Subscribe(OnListChanged, ThreadOption.UIThread);
            EventAggregator.GetEvent<ToolboxClientDocumentCollectionChangedEvent>().Subscribe(OnDocumentsChanged, ThreadOption.UIThread);
        }

        private void OnListChanged(ListStateChangedEventArgs e)
        {
            if (this.model == null || e.ChemicalList != this.model.List)
            {
                return;
            }

            if (e.Operation == ListOperation.Remove)
            {
                Show(null);
            }
            else
            {
                Build();
            }
        }

        private void OnDocumentsChanged(NotifyCollectionChangedEventArgs e)
        {
            if (this.model != null && !ClientService.Client.Documents.Contains(this.model.List.Document))
            {
                Show(null);
            }
        }

        private void Show(DataMatrixModel shown)
        {
            if (this.model != null)
            {
                this.model.Changed -= OnModelChanged;
            }

            this.model = shown;
            if (this.model != null)
            {
                this.model.Changed += OnModelChanged;
            }

            Build();
        }

        private void OnModelChanged(object sender, EventArgs e) => Dispatcher.Invoke(Build);

        /// <summary>
        /// Builds the columns and rows from the model and selects its selected cell.
        /// </summary>
        private void Build()
        {
            var selected = this.model?.SelectedCell;
            Grid.Columns.Clear();
            Grid.ItemsSource = null;
            ListCaption.Text = this.model?.List.Caption;
            if (this.model == null)
            {
                return;
            }

            var chemicals = this.model.Chemicals;
            Grid.Columns.Add(new DataGridTextColumn { Header = "Endpoint", Binding = new Binding(nameof(MatrixRow.Header)) });
            for (var i = 0; i < chemicals.Count; i++)
            {
                Grid.Columns.Add(new DataGridTextColumn { Header = (i + 1).ToString(), Binding = new Binding($"{nameof(MatrixRow.Cells)}[{i}]"), MaxWidth = 250 });
            }

            var depiction = new MatrixRow(null, "Structure", chemicals.Select(c => $"{c.Names.FirstOrDefault()}\n{c.Cas}\n{c.RSmiles}").ToArray());
            var rows = new[] { depiction }.Concat(this.model.Rows.Select(r => new MatrixRow(r.Producer,
                new string(' ', 3 * r.Depth) + (r.Producer.ChildNodes.Count == 0 ? "" : r.IsCollapsed ? "+ " : "- ") + r.Producer.Caption,
                chemicals.Select(c => this.model.Text(r.Producer, c)).ToArray()))).ToList();
            Grid.ItemsSource = rows;

            var row = rows.FirstOrDefault(r => selected != null && r.Producer == selected.ResultProducer);
            if (row != null)
            {
                var column = Grid.Columns[selected.Chemical == null ? 0 : chemicals.ToList().IndexOf(selected.Chemical) + 1];
                Grid.CurrentCell = new DataGridCellInfo(row, column);
                Grid.SelectedCells.Add(Grid.CurrentCell);
                Grid.ScrollIntoView(row, column);
            }
        }

        /// <summary>
        /// The selected cell becomes the model's and the event says so.
        /// </summary>
        private void OnSelectedCellsChanged(object sender, SelectedCellsChangedEventArgs e)
        {
            var current = Grid.CurrentCell;
            int index = Grid.Columns.IndexOf(current.Column);
            if (this.model == null || current.Item is not MatrixRow row || index < 0)
            {
                return;
            }

            var chemical = index == 0 ? null : this.model.Chemicals[index - 1];
            var selectedRows = Grid.SelectedCells.Select(c => (c.Item as MatrixRow)?.Producer).Where(p => p != null).Distinct().ToList();
            this.model.SelectedCell = this.model.Cell(row.Producer, chemical, selectedRows);
            EventAggregator.GetEvent<DataMatrixSelectedCellChangedEvent>().Publish(new DataMatrixSelectedCellChangedArgs(this.model.SelectedCell));
        }

        /// <summary>
        /// A right click selects the cell under the mouse.
        /// </summary>
        private void OnPreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            var cell = CellAt(e.OriginalSource as DependencyObject);
            if (cell == null)
            {
                return;
            }

            Grid.SelectedCells.Clear();
            Grid.CurrentCell = new DataGridCellInfo(cell);
            Grid.SelectedCells.Add(Grid.CurrentCell);
        }

        /// <summary>
        /// Shows the context menu of the selected cell: depiction, row header or data cell.
        /// </summary>
        private void OnMouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            var cell = SelectedCell;
            if (cell == null || CellAt(e.OriginalSource as DependencyObject) == null || (cell.ResultProducer == null && cell.Chemical == null))
            {
                return;
            }

            ContextMenu menu = cell.ResultProducer == null ? MenuService.GetContextMenu(new DM_DepictionCellContext(this.model.DepictionCell(cell.Chemical)))
                : cell.Chemical == null ? MenuService.GetContextMenu(new DM_TreeCellContext(cell))
                : MenuService.GetContextMenu(new DM_DataCellContext(cell));
            if (menu.Items.Count == 0)
            {
                return;
            }

            menu.PlacementTarget = Grid;
            menu.IsOpen = true;
            e.Handled = true;
        }

        /// <summary>
        /// A double click on a row header expands or collapses the row.
        /// </summary>
        private void OnMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            var cell = CellAt(e.OriginalSource as DependencyObject);
            if (cell?.DataContext is MatrixRow { Producer: not null } row && Grid.Columns.IndexOf(cell.Column) == 0 && row.Producer.ChildNodes.Count > 0)
            {
                this.model.ToggleCollapsed(row.Producer);
            }
        }

        private static DataGridCell CellAt(DependencyObject element)
        {
            while (element != null && element is not DataGridCell)
            {
                element = element is Visual ? VisualTreeHelper.GetParent(element) : LogicalTreeHelper.GetParent(element);
            }

            return (DataGridCell)element;
        }

        /// <summary>
        /// A row of the grid: the depiction row (no producer) or a row of the endpoint tree, with its header and cell texts.
        /// </summary>
        public class MatrixRow
        {
            public MatrixRow(IResultProducer producer, string header, string[] cells)
            {
                Producer = producer;
                Header = header;
                Cells = cells;
            }

            public IResultProducer Producer { get; }

            public string Header { get; }

            public string[] Cells { get; }
        }
    }
}
