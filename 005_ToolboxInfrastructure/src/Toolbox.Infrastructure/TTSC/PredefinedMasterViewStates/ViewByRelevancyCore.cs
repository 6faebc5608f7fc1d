/*
 * Decides how a master view of chemical items is grouped, sorted, colored and described in its
 * legend. It works from one of two result sets: designation relevancies from profilers or
 * metabolisms, or the names of data sources that hold data for an endpoint. The mode flags given
 * to the constructor decide which services are resolved, which events are subscribed to and which
 * extraction path runs. OnActivated and the event handlers clear and recompute the results, then
 * refresh the view state through the deferral delegate. Every handler returns early unless
 * IsActive has been set by the owner.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;
using CommonServiceLocator;
using Lamar;
using RENDALOR.Localization;
using RENDALOR.StructureMap2;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.GetInfo;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.GetInfo.SessionGetDatabasesContainingEndpointDataParameters;
using RENDALOR.UI.WPF.Tools.Decorators.Models;
using RENDALOR.UI.WPF.Tools.Models;
using Toolbox.Client.Declarations;
using Toolbox.Client.Declarations.Events;
using Toolbox.Client.Declarations.Interfaces;
using Toolbox.Client.Declarations.Remote;
using Toolbox.General;
using Toolbox.General.EndpointTree;
using Toolbox.General.EndpointTree.Endpoint;
using Toolbox.General.Extensions;
using Toolbox.General.Relevancy;
using ToolboxConstants = Toolbox.Infrastructure.ToolboxConstants;
using Lang = Toolbox.Infrastructure.Properties.Lang;
using Prism.Events;
using Toolbox.Infrastructure.Declarations;
using Toolbox.Infrastructure.Events.EventArgs;
using Toolbox.Infrastructure.Services;
using Toolbox.Infrastructure.Views;
using Toolbox.Infrastructure.Events;

namespace Toolbox.Infrastructure.TTSC.PredefinedMasterViewStates
{
    /// <summary>
    ///     Provides the core for the predefined views based on designation relevancy
    /// </summary>
    public class ViewByRelevancyCore
    {
        #region Private fields

        /// <summary>
        ///     Object ID for the Unclassified Group
        /// </summary>
        private static readonly string Unclassified = "Unclassified";

        /// <summary>
        ///     Object ID for the Data Available Group
        /// </summary>
        private static readonly string DataAvailable = "Data available";

        /// <summary>
        ///     Object ID for the No Data Group
        /// </summary>
        private static readonly string NoDataAvailable = "No data available";

        /// <summary>
        ///     List of supported relevancy groups
        /// </summary>
        private static readonly List<string> RelevancyGroups =
            new List<string>
            {
                Lang.ResourceManager.Translate("Group.DataAvailable"),
                Lang.ResourceManager.Translate("Group.NoDataAvailable"),
                Lang.ResourceManager.Translate("Category.Suitable"),
                Lang.ResourceManager.Translate("Category.Plausible"),
                Lang.ResourceManager.Translate("Category.Unclassified")
            };

        /// <summary>
        ///     Data available style
        /// </summary>
        private static readonly Brush DataAvailableStyle =
            new SolidColorBrush(Color.FromRgb(112, 173, 71));

        /// <summary>
        ///     The document tree
        /// </summary>
        private readonly IDocumentTree documentTree;

        /// <summary>
        ///     Current state service
        /// </summary>
        private readonly ICurrentUIStateService currentUiState;

        /// <summary>
        ///     WF Service
        /// </summary>
        private IWorkflowService wfSvc;

        /// <summary>
        ///     Session
        /// </summary>
        private readonly IToolboxClient toolboxClient;

        /// <summary>
        ///     The session api
        /// </summary>
        private readonly ISessionApi sessionApi;

        /// <summary>
        ///     The view state to be used
        /// </summary>
        private readonly MasterViewDecoratorState state;

        /// <summary>
        ///     If the predefined state is active
        /// </summary>
        private bool isActive;

        /// <summary>
        ///     The view mode
        /// </summary>
        private readonly ViewByRelevancyMode mode;

        /// <summary>
        ///     The selected chemical list
        /// </summary>
        private IChemicalList selectedList;

        /// <summary>
        ///     Designation relevancies
        /// </summary>
        private List<DesignationRelevancy> relevantEntities;

        /// <summary>
        /// Receives an async action and a flag and returns the task to await.
        /// ExtractRelevantDataSources always passes false and ignores the bool its action receives.
        /// </summary>
        private readonly Func<Func<bool, Task>, bool, Task> deferActionDelegate;

        /// <summary>
        /// Null means not computed yet or cleared. In the two group-by-data modes, GetGroupsForItem
        /// and GetGroupSortingQuanta fall back to VO_Group_Databases_HazardEffects while this is
        /// null.
        /// </summary>
        private List<string> relevantDataSources;

        #endregion

        /// <summary>
        /// Freezing the shared brush once makes it read-only, so every item and thread can reuse
        /// the same instance.
        /// </summary>
        static ViewByRelevancyCore()
        {
            DataAvailableStyle.Freeze();
        }

        /// <summary>
        ///     Moves the list state subscription from the selected list to the given list
        /// </summary>
        /// <param name="list"></param>
        private void SetActiveDocListChanged(IChemicalList list)
        {
            // The detach uses whatever list the selectedList field holds. This method never
            // assigns selectedList; OnActivated and Event_ChemicalListChanged do that.
            if (this.selectedList != null) this.selectedList.StateChanged -= Event_SelectedListChanged;
            if (list != null) list.StateChanged += Event_SelectedListChanged;
        }

        /// <summary>
        ///     Designation relevancies
        /// </summary>
        public List<DesignationRelevancy> RelevantEntities
        {
            get
            {
                // The lock guards only the reference swap between Task.Run workers and UI-thread
                // readers. Readers still get the list object itself and must not mutate it.
                lock (this)
                {
                    return this.relevantEntities;
                }
            }
            set
            {
                lock (this)
                {
                    this.relevantEntities = value;
                }
            }
        }

        /// <summary>
        ///     Relevant data sources
        /// </summary>
        public List<string> RelevantDataSources
        {
            get
            {
                // Uses the same lock on this as RelevantEntities, so both properties serialize
                // against each other.
                lock (this)
                {
                    return this.relevantDataSources;
                }
            }
            set
            {
                lock (this)
                {
                    this.relevantDataSources = value;
                }
            }
        }

        /// <summary>
        /// Producers that are not ITreeNodeEndpoint get an empty list. For endpoints, the session
        /// API is asked which databases contain data for the endpoint within the current document
        /// and list. The answer is cached on producer.RelevantDataSources and returned. A failed
        /// query surfaces as an AggregateException from .Result.
        /// </summary>
        public static async Task<List<string>> GetRelevantDataSources(IResultProducer producer,
            IWorkflowService wfSvc, IUiState currentState,
            ISessionApi sessionApi)
        {
            var endpoint = producer as ITreeNodeEndpoint;
            if (endpoint == null)
                return new List<string>();

            // The blocking .Result runs on a pool thread, so the awaiting caller is not blocked.
            // The cache assignment happens inside the same lambda.
            await Task.Run(() => producer.RelevantDataSources =
                sessionApi.ExecuteSessionMethodAsync<SessionGetDatabasesContainingEndpointDataParameters,
                        SessionGetDatabasesContainingEndpointDataResult>(
                            new SessionGetDatabasesContainingEndpointDataParameters(currentState.Document.Id, currentState.List.Id) {DataPointQuery = endpoint.ToDataPointQuery(true)})
                    .Result.Databases);

            return producer.RelevantDataSources;
        }

        /// <summary>
        ///     Retrieves the relevant sources for the producer and the relevant producers of the list's target endpoint
        /// </summary>
        /// <param name="selectedProducer"></param>
        /// <param name="list"></param>
        /// <returns></returns>
        private async Task<List<string>> GetAllRelevantDataSourcesInternal(IResultProducer selectedProducer, IChemicalList list)
        {
            // The selected producer comes first, followed by the relevant producers of the list's
            // target endpoint. list.TargetEndpoint must be non-null here.
            var possibleProducers = new List<IResultProducer> {selectedProducer};
            possibleProducers.AddRange(list.TargetEndpoint.RelevantProducers
                .Cast<IResultProducer>().ToList());

            var result = new List<string>();

            // Null producers are skipped. A failing producer is ignored only while batch mode is
            // active; otherwise the exception escapes and no partial result is returned.
            foreach (var producer in possibleProducers)
                if (producer != null)
                    try
                    {
                        result.AddRange(await GetRelevantDataSourcesInternal(producer));
                    }
                    catch (Exception)
                    {
                        //silent in batch mode only
                        if (!this.toolboxClient.IsBatchModeActive)
                            throw;
                    }

            // Empty names and duplicates are removed. For example, sources ["A", "", "B", "A"]
            // become ["A", "B"].
            return result.Where(x => !string.IsNullOrEmpty(x)).Distinct().ToList();
        }

        /// <summary>
        ///     Retrieves the relevant sources for the selected path way
        /// </summary>
        /// <param name="producer"></param>
        /// <returns></returns>
        private async Task<List<string>> GetRelevantDataSourcesInternal(IResultProducer producer)
        {
            if (producer == null)
                return new List<string>();

            // A cached non-empty list is returned as is. An empty cached list does not count as
            // cached, so it triggers a fresh query.
            if (producer.RelevantDataSources != null && producer.RelevantDataSources.Any())
                return producer.RelevantDataSources;

            if (this.wfSvc == null)
                this.wfSvc = ServiceLocator.Current.GetInstance<IWorkflowService>();

            var currentState = this.currentUiState.GetCurrentState();
            // Both a document and a list are needed because the query is built from their Ids.
            // currentUiState is only resolved in Database mode, so this path needs that flag.
            if (currentState.Document == null || currentState.List == null) return new List<string>();

            return await GetRelevantDataSources(producer, this.wfSvc, this.currentUiState.GetCurrentState(),
                this.sessionApi);
        }

        /// <summary>
        ///     Extracts the relevant data sources
        /// </summary>
        /// <param name="extractRelevantDataDelegate"></param>
        /// <returns></returns>
        private async Task ExtractRelevantDataSources(Func<Task> extractRelevantDataDelegate)
        {
            // The deferral delegate runs the extraction and then updates the view state.
            // ColorOption modes reset only the grouping; all other modes reset both filter and
            // grouping.
            await this.deferActionDelegate(async _ =>
            {
                await extractRelevantDataDelegate();
                this.state.Update(this.mode.HasFlag(ViewByRelevancyMode.ColorOption)
                    ? MasterViewUpdateOptions.ResetGrouping
                    : MasterViewUpdateOptions.ResetFilterAndGrouping);
            }, false);
        }

        /// <summary>
        ///     The predefined element to display grouping based relevancy of possible
        ///     metabolites as sub elements
        /// </summary>
        public ViewByRelevancyCore(MasterViewDecoratorState state, ViewByRelevancyMode mode,
            Func<Func<bool, Task>, bool, Task> deferActionDelegate)
        {
            // Resolves services and subscribes to events right away. The instance therefore
            // receives events as soon as it is built, but handlers act only after IsActive is set.
            this.mode = mode;
            this.state = state;
            this.deferActionDelegate = deferActionDelegate;

            this.documentTree = ServiceLocator.Current.GetInstance<IDocumentTree>();

            this.toolboxClient = ServiceLocator.Current.GetInstance<IToolboxClientService>().Client;

            // sessionApi and currentUiState stay null outside Database mode. The database-source
            // queries must not run in other modes.
            if (this.mode.HasFlag(ViewByRelevancyMode.Database))
            {
                this.sessionApi = StructureMapContainer.Container.GetInstance<ISessionApi>();
                this.currentUiState = ServiceLocator.Current.GetInstance<ICurrentUIStateService>();
            }

            var eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();

            // Cell selection is only followed in SelectedEndpoint mode. Selected chemical list
            // changes are followed in every mode. Both handlers are dispatched on the UI thread.
            if (this.mode.HasFlag(ViewByRelevancyMode.SelectedEndpoint))
                eventAggregator.GetEvent<DataMatrixSelectedCellChangedEvent>().Subscribe(
                    Event_DataMatrix_CellSelectionChanged,
                    ThreadOption.UIThread);

            eventAggregator.GetEvent<DocumentTreeSelectedChemicalListChangedEvent>()
                .Subscribe(Event_ChemicalListChanged, ThreadOption.UIThread);
        }


        public IEnumerable<string> GetGroupsForItem(object item)
        {
            // Items that are not TwoTierSelectionExtendedItem, or that have no ToolboxObject,
            // always land in the Unclassified group.
            if (!(item is TwoTierSelectionExtendedItem extendedItem) || extendedItem.ToolboxObject == null)
                return new[] {Unclassified};

            // These are exact comparisons against the two combined group-by-data modes, not flag
            // tests. In those modes the item's Name is looked up in the data sources. For example,
            // sources ["X"] put an item named "X" into DataAvailable and any other item into
            // NoDataAvailable.
            if (this.mode == ViewByRelevancyMode.GroupByDataForSelectedEndpoint ||
                this.mode == ViewByRelevancyMode.GroupByDataForTargetEndpoint)
            {
                if (RelevantDataSources == null)
                    return new VO_Group_Databases_HazardEffects().GetGroupsForItem(item);

                return new[] {RelevantDataSources.Contains(extendedItem.Name) ? DataAvailable : NoDataAvailable};
            }

            // In the relevancy modes, a missing result set or an item without a matching Guid both
            // yield Unclassified.
            if (RelevantEntities == null) return new[] {Unclassified};

            var guid = extendedItem.ToolboxObject.Guid;

            var relevancy = RelevantEntities.FirstOrDefault(y => y.ItemGuid == guid);
            if (relevancy == null)
                return new[] {Unclassified};

            // Only the first relevancy with a matching Guid is used. Its value is turned into the
            // group text by ToText, which is given Unclassified.
            return new[] {relevancy.Relevancy.ToText(Unclassified)};
        }

        public object GetGroupSortingQuanta(string group)
        {
            // The fallback applies only when no data sources exist and the mode is one of the two
            // group-by-data modes. Otherwise the sort key is the group's position in
            // RelevancyGroups, and IndexOf gives -1 for a name not in that list.
            if (RelevantDataSources == null)
                if (this.mode == ViewByRelevancyMode.GroupByDataForSelectedEndpoint ||
                    this.mode == ViewByRelevancyMode.GroupByDataForTargetEndpoint)
                    return new VO_Group_Databases_HazardEffects().GetGroupSortingQuanta(group);

            return RelevancyGroups.IndexOf(group);
        }

        public Legend GetLegend()
        {
            // Database modes show two entries: the same green as DataAvailableStyle for data
            // present and white for no data. Other modes show three relevancy colors.
            if (this.mode.HasFlag(ViewByRelevancyMode.Database))
                return new Legend
                {
                    Description = this.Name,
                    Items = new List<LegendInfo>
                    {
                        new ColorLegendInfo(Lang.ResourceManager.Translate("Color.HaveData"), Color.FromRgb(112, 173, 71)),
                        new ColorLegendInfo(Lang.ResourceManager.Translate("Color.NoData"), Colors.White)
                    }
                };

            return new Legend
            {
                Description = this.Name,
                Items = new List<LegendInfo>
                {
                    new ColorLegendInfo(Lang.ResourceManager.Translate("Color.Suitable"), Color.FromRgb(112, 173, 71)),
                    new ColorLegendInfo(Lang.ResourceManager.Translate("Color.Plausible"), Color.FromRgb(237, 125, 49)),
                    new ColorLegendInfo(Lang.ResourceManager.Translate("Color.Unclassified"), Colors.White)
                }
            };
        }

        /// <summary>
        /// A null brush means the item gets no special style. Database mode colors by data source
        /// presence; every other mode colors by relevancy.
        /// </summary>
        public Brush GetItemStyle(object x)
        {
            if (!(x is TwoTierSelectionExtendedItem extendedItem) || extendedItem.ToolboxObject == null)
                return null;

            if (this.mode.HasFlag(ViewByRelevancyMode.Database))
                return GetItem_ForDatabase_Style(extendedItem);

            return GetItem_ForRelevancy_Style(extendedItem);
        }


        private Brush GetItem_ForDatabase_Style(TwoTierSelectionExtendedItem x)
        {
            // Matching is by item Name, the same key GetGroupsForItem uses. Any item not listed,
            // or every item while sources are null, gets no brush.
            if (RelevantDataSources == null || !RelevantDataSources.Contains(x.Name)) return null;

            return DataAvailableStyle;
        }

        private Brush GetItem_ForRelevancy_Style(TwoTierSelectionExtendedItem x)
        {
            if (RelevantEntities == null) return null;

            var guid = x.ToolboxObject.Guid;

            var relevancy = RelevantEntities?.FirstOrDefault(y => y.ItemGuid == guid);
            if (relevancy == null)
                return null;

            // A new brush is built on each call from the relevancy's ARGB color. It is frozen so
            // it cannot be changed afterward and can be used from threads other than the one that
            // built it.
            var brush = new SolidColorBrush(Color.FromArgb(relevancy.RelevancyColor.A, relevancy.RelevancyColor.R, relevancy.RelevancyColor.G,
                relevancy.RelevancyColor.B));

            brush.Freeze();

            return brush;
        }

        public string Name => GetOptionName(this.mode);

        private bool IsMainWindowActive()
        {
            // Returns true only if the main window is among the active windows. Any exception
            // counts as active, so the prompt in OnActivated is still shown.
            try
            {
                return Application.Current.Windows.OfType<Window>().Where(x => x.IsActive)
                    .Contains(Application.Current.MainWindow);
            }
            catch (Exception)
            {
                return true;
            }
        }


        /// <summary>
        ///     Querying for relevancies
        /// </summary>
        public async Task OnActivated(bool activatedByUser)
        {
            // Re-attaches the list-state handler to the currently selected list before any
            // mode-specific work.
            SetActiveDocListChanged(this.documentTree.SelectedChemicalList);

            if (this.mode.HasFlag(ViewByRelevancyMode.TargetEndpoint))
            {
                // In target endpoint mode, the current list is stored for the extraction methods.
                // With no list selected, nothing is computed and the previous results are kept.
                this.selectedList = this.documentTree.SelectedChemicalList;

                if (this.selectedList == null)
                    return;

                if (this.selectedList.TargetEndpoint?.Producer != null)
                    await ExtractRelevantTargetEndpointDesignationsAndSources();
                else if (activatedByUser)
                    await Application.Current.Dispatcher.InvokeAsync(() =>
                    {
                        // The message and the select-target-endpoint command are skipped while
                        // another window has focus.
                        if (!IsMainWindowActive())
                            return;

                        var dialogService = ServiceLocator.Current.GetInstance<IDialogService>();

                        var commandInvokeService = ServiceLocator.Current.GetInstance<IToolboxCommandInvokeService>();

                        dialogService.ShowMessage(Lang.ResourceManager.Translate("Message.SelectTargetEndpoint"),
                            Lang.ResourceManager.Translate("Message.Toolbox"), null, TextAlignment.Center);

                        commandInvokeService.Invoke(ToolboxConstants.IC_SelectTargetEndpoint, null);
                    });
            }
            else
            {
                // Selected endpoint mode works from the main data matrix's current cell.
                var dataMatrix = ServiceLocator.Current.GetInstance<IMainDataMatrix>();

                DataMatrixCell cell = null;

                // Invoke is synchronous, so cell is already assigned on the UI thread before the
                // null check below. A null cell clears both results.
                Application.Current.Dispatcher.Invoke(() => cell = dataMatrix?.SelectedCell);

                if (dataMatrix != null)
                    await ExtractRelevantSelectedEndpointDesignationsAndSources(cell);
            }
        }

        /// <summary>
        ///     The event handler for the handling of data matrix selection changed
        /// </summary>
        /// <param name="e"></param>
        private async void Event_DataMatrix_CellSelectionChanged(DataMatrixSelectedCellChangedArgs e)
        {
            // async void: the extraction's exceptions are not returned to the event publisher.
            if (!this.isActive) return;

            if (this.mode.HasFlag(ViewByRelevancyMode.SelectedEndpoint))
                await ExtractRelevantSelectedEndpointDesignationsAndSources(e.Cell);
        }

        /// <summary>
        ///     List state changed event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void Event_SelectedListChanged(object sender, ListStateChangedEventArgs e)
        {
            if (!this.isActive) return;

            // In target endpoint mode, only a change of the list's target endpoint triggers a
            // recompute. Other list operations are ignored. This call, like the one in
            // Event_ChemicalListChanged, wraps an extraction that itself calls
            // ExtractRelevantDataSources, so both the deferral delegate and the state update run
            // twice.
            if (this.mode.HasFlag(ViewByRelevancyMode.TargetEndpoint) &&
                e.Operation == ListOperation.TargetEndpointChanged)
                await ExtractRelevantDataSources(ExtractRelevantTargetEndpointDesignationsAndSources);
        }

        /// <summary>
        ///     Selected chemical list changed event handler
        /// </summary>
        /// <param name="list"></param>
        private async void Event_ChemicalListChanged(IChemicalList list)
        {
            // The subscription moves even while inactive, so target endpoint changes on the new
            // list are already caught once the core becomes active.
            SetActiveDocListChanged(list);

            if (!this.isActive) return;

            // When no list is selected, both result sets are cleared inside the deferral, and the
            // view is refreshed afterward.
            if (list == null)
            {
                await ExtractRelevantDataSources(CleanRelevancies);
            }
            else if (this.mode.HasFlag(ViewByRelevancyMode.TargetEndpoint))
            {
                this.selectedList = list;
                await ExtractRelevantDataSources(ExtractRelevantTargetEndpointDesignationsAndSources);
            }
        }

        private async Task ExtractRelevantTargetEndpointDesignationsAndSources()
        {
            // Both results are cleared before the producer check. A list without a target endpoint
            // producer therefore leaves every item Unclassified and unstyled.
            RelevantEntities = null;
            RelevantDataSources = null;

            if (this.selectedList?.TargetEndpoint?.Producer == null)
                return;

            await this.ExtractRelevantDataSources(this.ExtractRelevantTargetEndpointDesignationsAndSourcesCore);
        }

        private async Task ExtractRelevantTargetEndpointDesignationsAndSourcesCore()
        {
            // Relies on the caller having checked selectedList and its target endpoint producer
            // just before.
            await ExtractRelevantDesignationsAndSources(this.selectedList.TargetEndpoint.Producer, this.selectedList);
        }

        private async Task ExtractRelevantDesignationsAndSources(IResultProducer producer, IChemicalList list)
        {
            // Non-endpoint producers return without touching the results, which callers have
            // already cleared.
            var endpoint = producer as ITreeNodeEndpoint;
            if (endpoint == null)
                return;

            await Task.Run(() =>
            {
                // The flags are tested in order: Prifiler first, then Metabolism, then Database.
                // Only the first matching flag fills a result. A null answer from GetRelevancies
                // leaves RelevantEntities null.
                if (this.mode.HasFlag(ViewByRelevancyMode.Prifiler))
                {
                    RelevantEntities =
                        this.toolboxClient.Relevancies.GetRelevancies(endpoint,
                                this.toolboxClient.Profilers.Select(p => p.Guid))
                            ?.Values.ToList();
                    return;
                }

                if (this.mode.HasFlag(ViewByRelevancyMode.Metabolism))
                {
                    // Every metabolism is queried except those whose caption equals the translated
                    // DoNotAccountMetabolism text.
                    RelevantEntities =
                        this.toolboxClient.Relevancies.GetRelevancies(endpoint,
                                this.toolboxClient.Metabolisms.Where(m =>
                                        m.Caption != Lang.ResourceManager.Translate("DoNotAccountMetabolism"))
                                    .Select(m => m.Guid))
                            ?.Values.ToList();
                    return;
                }

                if (this.mode.HasFlag(ViewByRelevancyMode.Database))
                    RelevantDataSources = GetAllRelevantDataSourcesInternal(producer, list).Result;
            });
        }

        /// <summary>
        ///     Clears the designation relevancies and relevant data sources.
        /// </summary>
        /// <returns>A task representing the asynchronous operation.</returns>
        private Task CleanRelevancies()
        {
            // Runs off the UI thread, matching the other extraction delegates passed to
            // ExtractRelevantDataSources.
            return Task.Run(() =>
            {
                RelevantDataSources = null;
                RelevantEntities = null;
            });
        }

        private async Task ExtractRelevantSelectedEndpointDesignationsAndSources(ToolboxUiState cell)
        {
            // Clears first, so a null cell or a cell without a producer leaves the view empty.
            RelevantEntities = null;
            RelevantDataSources = null;
            var producer = cell?.ResultProducer;

            if (producer != null)
            {
                // Database mode queries only this producer and reuses its cached sources. The
                // other modes compute relevancies for the producer and the cell's list.
                if (this.mode.HasFlag(ViewByRelevancyMode.Database))
                    await ExtractRelevantDataSources(async () =>
                    {
                        RelevantDataSources = await GetRelevantDataSourcesInternal(producer);
                    });
                else
                    await ExtractRelevantDataSources(() =>
                        ExtractRelevantDesignationsAndSources(producer, cell?.List));
            }
        }


        /// <summary>
        ///     Retrieves the name of an item's group option based on the specified mode.
        /// </summary>
        /// <param name="mode">The view by relevancy mode.</param>
        /// <returns>The name of the item's group option.</returns>
        public static string GetOptionName(ViewByRelevancyMode mode)
        {
            // The exact combined modes are checked before the TargetEndpoint flag, because those
            // combined values may include that flag too.
            if (mode == ViewByRelevancyMode.GroupByDataForTargetEndpoint)
                return Lang.ResourceManager.Translate("OptionName.TargetEndpoint");

            if (mode == ViewByRelevancyMode.GroupByDataForSelectedEndpoint)
                return Lang.ResourceManager.Translate("OptionName.SelectedEndpoint");

            if (mode.HasFlag(ViewByRelevancyMode.TargetEndpoint)) return Lang.ResourceManager.Translate("VO_TargetEndpoint");

            return Lang.ResourceManager.Translate("VO_SelectedEndpoint");
        }

        /// <summary>
        ///     Predefined state based on relevance
        /// </summary>
        public bool IsActive
        {
            // A plain flag with no side effects. Setting it neither triggers OnActivated nor
            // recomputes anything.
            get => this.isActive;
            set => this.isActive = value;
        }
    }
}
