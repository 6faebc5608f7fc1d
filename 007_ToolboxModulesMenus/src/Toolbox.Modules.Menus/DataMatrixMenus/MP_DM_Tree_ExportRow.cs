/*
 * Adds an "Export data matrix" entry to the data matrix tree cell menu and offers the same export
 * as a service. The menu command and ExportCurrentList both end in ExportDataMatrix, which reads
 * the list, result producer and document from Context. ExportDataMatrix gathers the leaf producers
 * that have values, may narrow the list to the highlighted chemicals, and then opens a
 * MatrixExportWindow. ExportRow writes one tab-separated line per chemical on a background task.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using CommonServiceLocator;
using RENDALOR.Toolbox.CS.Declarations.ToolboxObjectsMetadata;
using RENDALOR.Toolbox.CS.Declarations.Substance;
using RENDALOR.Localization;
using RENDALOR.UI.WPF.MatrixExport;
using Prism.Commands;
using Toolbox.Client.Declarations;
using Toolbox.Client.Declarations.DataStructures.ResultProducers.Profiling;
using Toolbox.Docking.Client.Services;
using Toolbox.General.ChemicalList;
using Toolbox.General.Substance;
using Toolbox.Infrastructure;
using Toolbox.Infrastructure.Declarations;
using Toolbox.Infrastructure.MenuContexts;
using Toolbox.Infrastructure.Services;
using Toolbox.Modules.DataMatrix;
using Toolbox.Modules.Menus.Properties;

namespace Toolbox.Modules.Menus.DataMatrixMenus
{
    /// <summary>
    /// With the NonShared policy, MEF creates a separate instance for each import, so the Context
    /// held on one instance is not seen by others.
    /// </summary>
    [Export(typeof(IToolboxDataMatrixExportService))]
    [Export(typeof(IMenuItemsProvider<DM_TreeCellContext>))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class MP_DM_Tree_ExportRow : IMenuItemsProvider<DM_TreeCellContext>,     IToolboxDataMatrixExportService
    {
        public DM_TreeCellContext Context { get; set; }

        public int Order => 0;

        [Import]
        public IMainDataMatrix DataMatrix { get; set; }

        [Import]
        public CompositionContainer Container { get; set; }

        [Import]
        public IDialogService DialogService { get; set; }

        [Import]
        public IToolboxClientService ClientService { get; set; }

        [Import]
        public IProgressPanel ProgressPanel { get; set; }

        public IEnumerable<object> MenuItems
        {
            get
            {
                // A new list and a new command are built on every read. The command calls
                // ExportDataMatrix without forcing, so the user is asked about highlighted rows.
                var items = new List<object>();
                items.Add(
                            new MenuItem
                            {
                                Header = Lang.ResourceManager.Translate("ExportDataMatrix"),
                                Command = new DelegateCommand(() => ExportDataMatrix()),
                                Icon = Toolbox.Modules.DataMatrix.MenuItemsIconProvider.GetMenuItemIcon("Export Data matrix")
                            });
                return items;
            }
        }

        /// <summary>
        /// Any exception from getText, including Trim on a null result, becomes "#ERR". One bad
        /// field then spoils only its own cell and not the whole export.
        /// </summary>
        private string ResultDisplay(Func<string> getText)
        {
            try
            {
              return getText().Trim();
            } catch(Exception)
            {
              return "#ERR";
            }
        }

        private ProfilerToolboxObjectInfo GetProfiler(string caption)
        {
            // The caption must match exactly. The method returns null when no profiler has that
            // caption.
            return ClientService.Client.Profilers.FirstOrDefault(x => x.Caption == caption);
        }

        private void ExportRow()
        {
            var uiState = Context as ToolboxUiState;
            var selectedList = uiState.List;
            var resultProducer = uiState.ResultProducer;
            string targetPath;
            // Suggests a name such as ExportedRow_X_Entries_5. If the user cancels the save
            // dialog, nothing is written.
            if (!DialogService.SaveFile($"ExportedRow_{resultProducer.Caption}_Entries_{selectedList.Count}", ".csv", out targetPath, "Comma-separated values (.csv)|*.csv"))
            {
                return;
            }

            Task.Factory.StartNew(() =>
            {
                using (var progressToken = ProgressPanel.BeginProgress(Lang.ResourceManager.Format("ExportingRowProgress", resultProducer.Caption), selectedList.Count))
                {
                    // FileMode.Create overwrites any existing file at the chosen path.
                    using (var writer = new StreamWriter(File.Open(targetPath, FileMode.Create), Encoding.UTF8))
                    {
                        // A delimiter hint line that spreadsheet programs such as Excel read to
                        // split columns on tabs.
                        writer.WriteLine("sep=\t");
                        writer.WriteLine(resultProducer.Caption);
                        for (var i = 0; i < selectedList.Count; i++)
                        {
                            var chemical = selectedList.Chemical(i);
                            // Cancellation is checked before each row, so the rows already written
                            // stay in the file.
                            if (progressToken.CancellationToken.IsCancellationRequested)
                            {
                                return;
                            }

                            var cas = ResultDisplay(() => chemical.Cas.ToString());
                            // All names are joined with "|" so they fit in one tab-separated
                            // column.
                            var preferredName = ResultDisplay(() => string.Join("|", chemical.Names));
                            var smiles = ResultDisplay(() => chemical.RSmiles);
                            var rowValue = ResultDisplay(() => selectedList.GetTextResult(resultProducer, chemical));
                            var line = ResultDisplay(() => $"{cas}\t{preferredName}\t{smiles}\t{rowValue}");

                            writer.WriteLine(line);
                            // Flushing after each row keeps the file complete up to the last
                            // finished chemical if the export is cancelled.
                            writer.Flush();

                            // Reports the number of rows written so far, for example 3 after the
                            // third chemical.
                            progressToken.Value = i + 1;
                        }
                    }
                }
            });
        }

        private List<IResultProducer> GetAvailableProducers(IChemicalList list)
        {
            // Walks the producer tree depth-first with an explicit stack. Because the stack is
            // last-in, first-out, the last pushed root B is visited before an earlier root A.
            var stack = new Stack<IResultProducer>();
            foreach (var producer in list.RootProducers)
            {
                stack.Push(producer);
            }
            var included = new List<IResultProducer>();
            while (stack.Count > 0)
            {
                var item = stack.Pop();
                if (!item.ChildNodes.Any())
                {
                    var statistic = item.GetNodeStatistic(list);
                    // A leaf is kept if it is a profiling producer, even with no statistic. Any
                    // other leaf is kept only when at least one chemical has a value for it.
                    if (item is ProfilingProducerAbstract || (statistic != null && statistic.ChemicalsWithValue > 0))
                    {
                        included.Add(item);
                    }
                }
                foreach (var node in item.ChildNodes)
                {
                    stack.Push(node);
                }
            }

            return included;
        }

        /// <summary>
        /// Export the Data matrix
        /// </summary>
        private async void ExportDataMatrix(bool forceExportMarkedOnly = false)
        {
            //neni otevreny DM okno -> nemuzu exportovat
            var source = DataMatrix.DataSource as DataMatrixSource;
            // Without a DataMatrixSource there is nothing to export, so the method returns
            // silently.
            if (source == null) return;
            var uiState = Context as ToolboxUiState;
            var selectedList = uiState.List;
            var resultProducer = uiState.ResultProducer;
            var availableProducers = GetAvailableProducers(selectedList);
            try
            {
                List<int> highlighted = source.HighlightedChemIndices;
                // When forced, the confirmation prompt is skipped. With no highlighted chemicals,
                // the full list is always exported.
                if (highlighted.Any() && (forceExportMarkedOnly || DialogService.Confirm(Lang.ResourceManager.Translate("ExportMarkedOnlyConfirm"), Lang.ResourceManager.Translate("Message.Toolbox"), textAlignment: TextAlignment.Center)))
                {
                    // Builds a sub-list that holds only the highlighted chemical indices of the
                    // current list.
                    selectedList = await ClientService.Client.CreateSubListAsync("Orphan_Export_List", ChemListType.MakeOrphan, null, selectedList, selectedList, highlighted);
                }
            }
            catch (Exception)
            {
                // If reading the highlights or building the sub-list throws, the export falls back
                // to the full context list.
                selectedList = Context.List;
            }
            var exportWindow = new MatrixExportWindow(DialogService, ProgressPanel, ClientService.Client, uiState.Document, selectedList);

            // The progress indicator stays open until the modal export dialog is closed.
            using (ProgressToken progress = ProgressPanel.BeginProgress(Lang.ResourceManager.Translate("ExportingMatrixProgress"), selectedList.Count))
            {
                // Producers are looked up again by FullPath in the list that will be exported,
                // which may be the sub-list. Any that are not found there are dropped.
                availableProducers = availableProducers
                    .Select(x => selectedList.FindResultProducer(x.FullPath))
                    .Where(x => x != null).ToList();
                // Nodes hidden in the chosen list are left out of the export window's tree.
                exportWindow.Build(availableProducers, selectedList.RootProducers, n =>
                {
                   return !selectedList.HiddenNodes.Contains(n);
                });


                DialogService.ShowDialog(exportWindow);
            }
        }

        public void ExportCurrentList()
        {
            // The current UI state comes from the service locator, not from an import.
            ToolboxUiState uiState = CommonServiceLocator.ServiceLocator.Current.GetInstance<ICurrentUIStateService>().GetCurrentState();

            // Replaces this instance's Context so that ExportDataMatrix reads the current list,
            // producer and document from it.
            this.Context = new DM_TreeCellContext(new DataMatrixCell(false, uiState.Document, uiState.List, uiState.ResultProducer, new List<IResultProducer>()));
            // Passing true exports only the highlighted chemicals without asking, when any are
            // highlighted. The call is not awaited and returns at ExportDataMatrix's first await.
            ExportDataMatrix(true);
        }
    }
}
