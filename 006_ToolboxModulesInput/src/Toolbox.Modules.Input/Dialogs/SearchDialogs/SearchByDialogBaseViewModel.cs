using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Prism.Commands;
using Toolbox.Client.Declarations;
using Toolbox.Client.Declarations.Services;
using Toolbox.Infrastructure;
using Toolbox.Infrastructure.Services;
using Toolbox.Infrastructure.Views;
using Toolbox.General.IUCLID;
using Toolbox.General.Server;
using Toolbox.General.Substance.Id;
using Toolbox.Modules.Input.Properties;
using RENDALOR.Localization;
using RENDALOR.Tools.IDNumbers;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.InputSearch;
using RENDALOR.Toolbox.CS.Declarations.Substance;
using RENDALOR.UI.WPF.Controls.Common;
using Toolbox.UI.WPF.Controls.ChemicalListView;

namespace Toolbox.Modules.Input.Dialogs.SearchDialogs
{
    /// <summary>
    /// <para>Each dialog that searches chemicals on server, should inherit this class</para>
    /// </summary>
    [Export(typeof(SearchByDialogBaseViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class SearchByDialogBaseViewModel : INotifyPropertyChanged, IDisposable
    {
        #region Attributes

        /// <summary>
        /// True if no search is taking
        /// </summary>
        private bool _isIdleMode;

        /// <summary>
        /// CAS number of the substance that the dialog is calling to find properties
        /// </summary>
        private long _enteredCas;

        /// <summary>
        /// Entered name for searching
        /// </summary>
        private string _enteredName;

        /// <summary>
        ///     To get list of all items checked
        /// </summary>
        private ChemicalListView _chemListView;

        /// <summary>
        /// A view class to handle logic about view
        /// </summary>
        private SearchByDialogBaseControl _dialog;

        /// <summary>
        /// Client setting service
        /// </summary>
        private readonly IToolboxSettingsService _settingsService;

        /// <summary>
        /// The token to cancel search logic
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource;

        /// <summary>
        /// Set DialogResult to show view
        /// </summary>
        private Action _setDialogResult;

        /// <summary>
        /// A command to start search logic
        /// </summary>
        private DelegateCommand _searchCommand;

        /// <summary>
        /// A command to start accept logic
        /// </summary>
        private DelegateCommand _acceptCommand;

        /// <summary>
        /// This class holds result of this search dialog
        /// </summary>
        private SearchResult _searchDialogResult;

        /// <summary>
        /// Document tree
        /// </summary>
        private IDocumentTree _documentTree;

        /// <summary>
        /// Type to define what kind of search it is (CAS,...)
        /// </summary>
        private SearchByDialogType _dialogType;

        /// <summary>
        /// messagebox and client connection to show error, options,...
        /// </summary>
        private IToolboxClientService _toolboxClientService;

        /// <summary>
        /// Recent search values suggested to the user
        /// </summary>
        private ObservableCollection<EditableString> _suggestedSearchValues;

        #endregion

        #region Event Implementation
        /// <summary>
        /// Property Changed event to notify UI for changes
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Properties

        /// <summary>
        /// True if no search is taking
        /// </summary>
        public bool IsIdleMode
        {
            get { return _isIdleMode; }
            set
            {
                _isIdleMode = value;
                NotifyPropertyChanged();
            }
        }

        public async Task<string> CopyChemicalsAsync(Action<double> updateProgress)
        {
            if (_chemListView.Items.Count == 0)
            {
                return "";
            }
            string copiedText = "";
            Task task = Task.Run(() =>
            {
                var builder = new StringBuilder();
                builder.AppendLine(
                    $"Item ID\tCAS\tName\tSMILES\tCAS-SMILES Relation\tSubstance\tComposition\tSources\tComments");
                List<CheckableListViewItem> checkableListViewItems =
                    _chemListView.Items.Cast<CheckableListViewItem>().ToList();
                updateProgress(0);
                int i = 0;
                foreach (var item in checkableListViewItems)
                {
                    var cas = (CasNumber)item.CAS;
                    string s =
                        $"{item.DisplayIndex}\t{cas}\t{item.Name}\t{item.Smiles}\t{item.QsCasSmilesRelation}\t{item.Substance}\t{item.Composition}\t{item.Sources}\t{item.Comments}";
                    s = s.Replace(Environment.NewLine, ";");
                    builder.AppendLine(s);
                    i++;
                    updateProgress(i * 100.0 / checkableListViewItems.Count);
                }

                copiedText = builder.ToString();
            });
            await task;
            return copiedText;
        }

        /// <summary>
        /// Used to set search result to update chem list view width
        /// </summary>
        private IChemicalList SearchResultChemicalList
        {
            get => _chemListView._searchResultChemicalList;
            set => _chemListView._searchResultChemicalList = value;
        }
        

        /// <summary>
        /// Finalizer
        /// </summary>
        ~SearchByDialogBaseViewModel()
        {
            Dispose(false);
        }
        /// <summary>
        /// Command for start search button on dialog
        /// </summary>
        public DelegateCommand SearchCommand
        {
            get => _searchCommand;
            private set => _searchCommand = value;
        }
        /// <summary>
        /// Command for accept button on dialog
        /// </summary>
        public DelegateCommand AcceptCommand
        {
            get => _acceptCommand;
            private set => _acceptCommand = value;
        }
        /// <summary>
        /// This class holds result of this search dialog
        /// </summary>
        public SearchResult SearchDialogResult
        {
            get => _searchDialogResult;
            private set => _searchDialogResult = value;
        }

        /// <summary>
        /// Document tree
        /// </summary>
        public IDocumentTree DocumentTree
        {
            get => _documentTree;
            set => _documentTree = value;
        }
        /// <summary>
        /// Type to define what kind of search it is (CAS, RefNo, ...)
        /// </summary>
        public SearchByDialogType DialogType
        {
            get => _dialogType;
            set => _dialogType = value;
        }

        /// <summary>
        /// messagebox and client connection to show error, options,...
        /// </summary>
        public IToolboxClientService ToolboxClientService
        {
            get => _toolboxClientService;
            set => _toolboxClientService = value;
        }

        /// <summary>
        /// Recent search values suggested to the user
        /// </summary>
        public ObservableCollection<EditableString> SuggestedSearchValues
        {
            get => _suggestedSearchValues;
            set => _suggestedSearchValues = value;
        }

        /// <summary>
        /// CAS number of the substance that the dialog is calling to find properties
        /// </summary>
        public long EnteredCas
        {
            get => _enteredCas;
            set
            {
                _enteredCas = value;
                if (DialogType == SearchByDialogType.SearchByCAS)
                {
                    _dialog.Dispatcher.Invoke(() =>
                    {
                        _chemListView.BeginItemsUpdate();
                        _chemListView.EndItemsUpdate();
                    });
                    _searchCommand.RaiseCanExecuteChanged();
                }
            }
        }

        public int InputWidth
        {
            get
            {
                if (DialogType == SearchByDialogType.SearchByIUCLIDId)
                {
                    return 300;
                }
                else
                {
                    return 100;
                }
            }
            set 
            { 
            }
        }

        /// <summary>
        /// Entered name for searching
        /// </summary>
        public string EnteredName
        {
            get => _enteredName;
            set
            {
                _enteredName = value;
                if (DialogType != SearchByDialogType.SearchByCAS)
                {
                    _dialog.Dispatcher.Invoke(() =>
                    {
                        _chemListView.BeginItemsUpdate();
                        _chemListView.EndItemsUpdate();
                    });
                    _searchCommand.RaiseCanExecuteChanged();
                }
            }
        }

        public IReadOnlyList<IdRecord> AdditionalIds { get; private set; }

        public IReadOnlyList<IUCLIDIdType> IUCLIDIdTypes { get; private set; }

        private IdRecord _additionalId;
        public IdRecord SelectedAdditionalId
        {
            get => _additionalId;
            set
            {
                if(value == null && _additionalId != null)
                    return;

                _additionalId = value;
                NotifyPropertyChanged(nameof(SelectedAdditionalId));
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes the view model and connects it to the view
        /// </summary>
        /// <param name="client"></param>
        /// <param name="documentTree"></param>
        /// <param name="settingsSvr"></param>
        /// <param name="dialog"></param>
        /// <param name="dialogType"></param>
        /// <param name="setDialogResult"></param>
        public SearchByDialogBaseViewModel(IToolboxClientService client, IDocumentTree documentTree, IToolboxSettingsService settingsSvr, SearchByDialogBaseControl dialog, SearchByDialogType dialogType, Action setDialogResult, ChemicalListView chemListView)
        {
            _settingsService = settingsSvr;

            DialogType = dialogType;
            ToolboxClientService = client;
            DocumentTree = documentTree;
            ConnectToView(dialog, chemListView, setDialogResult);
            InitializeRecentCasList();

            IsIdleMode = true;

            if (dialogType == SearchByDialogType.SearchByCustomId)
            {
                AdditionalIds = new List<IdRecord>(ToolboxClientService.AdditionalIds);
                SelectedAdditionalId = AdditionalIds.FirstOrDefault();
            }
            else if (dialogType == SearchByDialogType.SearchByIUCLIDId)
            {
                var adlIds = new List<IdRecord>()
                {
                    new AdditionalUCLIDId("Any", ""),
                    new AdditionalUCLIDId(IUCLIDIdType.Substance, ""),
                    new AdditionalUCLIDId(IUCLIDIdType.Mixture, ""),
                    new AdditionalUCLIDId(IUCLIDIdType.ReferenceSubstance, ""),
                    new AdditionalUCLIDId(IUCLIDIdType.Dossier, ""),
                };
                AdditionalIds = adlIds;
                SelectedAdditionalId = adlIds.First();
            }
            else
            {
                AdditionalIds = new List<IdRecord>();
            }
        }

        #endregion

        #region Methods
        
        #region Public Methods

        #region Search
        /// <summary>
        /// Searches chemical using cas and flags
        /// </summary>
        /// <param name="dialog"></param>
        /// <param name="chemStatuses"></param>
        /// <param name="autoSelected"></param>
        public void SearchByCASLogic(SearchByDialogBaseControl dialog,
            IReadOnlyList<ChemicalStatus> chemStatuses = null, bool autoSelected = false)
        {
            _cancellationTokenSource = new CancellationTokenSource();
            var document = DocumentTree.SelectedDocument;
            // no document
            if (document == null) { return; }

            SearchByCasLogic(_chemListView, _cancellationTokenSource, document, dialog.SearchButton, 
                dialog.SearchingSplashScreen, setIdle: value => IsIdleMode = value, 
                raiseCanExecuteChanged: () =>
                {
                    _searchCommand.RaiseCanExecuteChanged();
                    _acceptCommand.RaiseCanExecuteChanged();
                }, 
                ToolboxClientService, dialog.Dispatcher, EnteredCas, SuggestedSearchValues, _settingsService, chemStatuses, autoSelected);
        }

        /// <summary>
        /// Searches chemical using cas and flags
        /// </summary>
        /// <param name="chemListView"></param>
        /// <param name="cancellationTokenSource"></param>
        /// <param name="document"></param>
        /// <param name="searchButton"></param>
        /// <param name="searchingSplashScreen"></param>
        /// <param name="setIdle">Sets the idle flag</param>
        /// <param name="raiseCanExecuteChanged"></param>
        /// <param name="toolboxClientService"></param>
        /// <param name="dispatcher"></param>
        /// <param name="enteredCas"></param>
        /// <param name="suggestedSearchValues"></param>
        /// <param name="settingsService"></param>
        /// <param name="chemStatuses"></param>
        /// <param name="autoSelected"></param>
        public static async void SearchByCasLogic(ChemicalListView chemListView, CancellationTokenSource cancellationTokenSource, IDocument document, Button searchButton, Border searchingSplashScreen, Action<bool> setIdle, Action raiseCanExecuteChanged,
            IToolboxClientService toolboxClientService, System.Windows.Threading.Dispatcher dispatcher, long enteredCas, ObservableCollection<EditableString> suggestedSearchValues, 
            IToolboxSettingsService settingsService, IReadOnlyList<ChemicalStatus> chemStatuses, bool autoSelected)
        {
            // Order is important! Dialogs need to disable and enable successively.
            BeginQuery(chemListView, searchButton, searchingSplashScreen, setIdle);

            try
            {
                var chemicalsList = await toolboxClientService.Client.SearchByCasAsync(document, enteredCas);

                chemListView._searchResultChemicalList = chemicalsList;
                if (chemListView._searchResultChemicalList is not null)
                {
                    if (chemListView._searchResultChemicalList.Count > 0)
                    {
                        RememberRecentCasSearch(enteredCas, suggestedSearchValues, settingsService);
                    }
                    LoadChemicalList(chemListView._searchResultChemicalList, chemListView.Items, dispatcher, toolboxClientService, cancellationTokenSource, chemStatuses, autoSelected);
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
            finally
            {
                EndQuery(chemListView, searchButton, searchingSplashScreen, setIdle, raiseCanExecuteChanged);
            }
        }

        /// <summary>
        /// Searches chemical using the selected additional id and the entered value
        /// </summary>
        /// <param name="dialog"></param>
        /// <param name="chemStatuses"></param>
        /// <param name="autoSelected"></param>
        private void SearchByCustomIdLogic(SearchByDialogBaseControl dialog,
            IReadOnlyList<ChemicalStatus> chemStatuses = null, bool autoSelected = false)
        {
            _cancellationTokenSource = new CancellationTokenSource();
            var document = DocumentTree.SelectedDocument;
            // no document
            if (document == null)
            {
                return;
            }

            var idRecord = SelectedAdditionalId;
            if (idRecord == null)
            {
                return;
            }

            SearchByCustomIdLogic(_chemListView, _cancellationTokenSource, document,
                dialog.SearchButton, dialog.SearchingSplashScreen,
                setIdle: value => IsIdleMode = value,
                raiseCanExecuteChanged: () =>
                {
                    _searchCommand.RaiseCanExecuteChanged();
                    _acceptCommand.RaiseCanExecuteChanged();
                },
                ToolboxClientService, dialog.Dispatcher, idRecord, EnteredName,
                SuggestedSearchValues, _settingsService, chemStatuses, autoSelected);
        }

        /// <summary>
        /// Installs substance by custom id.
        /// </summary>
        /// <param name="chemListView"></param>
        /// <param name="cancellationTokenSource"></param>
        /// <param name="document"></param>
        /// <param name="searchButton"></param>
        /// <param name="searchingSplashScreen"></param>
        /// <param name="setIdle">Sets the idle flag</param>
        /// <param name="raiseCanExecuteChanged"></param>
        /// <param name="toolboxClientService"></param>
        /// <param name="dispatcher"></param>
        /// <param name="idRecord"></param>
        /// <param name="id"></param>
        /// <param name="suggestedSearchValues"></param>
        /// <param name="settingsService"></param>
        /// <param name="chemStatuses"></param>
        /// <param name="autoSelected"></param>
        public static async void SearchByCustomIdLogic(ChemicalListView chemListView, CancellationTokenSource cancellationTokenSource,
            IDocument document, Button searchButton, Border searchingSplashScreen, Action<bool> setIdle, Action raiseCanExecuteChanged,
            IToolboxClientService toolboxClientService, System.Windows.Threading.Dispatcher dispatcher, IdRecord idRecord, string id, ObservableCollection<EditableString> suggestedSearchValues,
            IToolboxSettingsService settingsService, IReadOnlyList<ChemicalStatus> chemStatuses, bool autoSelected)
        {
            IdRecord additionalId;
            if (idRecord is IntegerId)
            {
                if (!int.TryParse(id.Replace("-", ""), out var intId))
                {
                    return;
                }
                additionalId = new IntegerId(idRecord.Name, intId);
            }
            else if (idRecord is AdditionalUCLIDId iuclidid)
            {
                additionalId = new AdditionalUCLIDId(iuclidid.Type, id)
                {
                    Any = iuclidid.Any
                };
            }
            else
            {
                additionalId = new StringId(idRecord.Name, id);
            }

            // Order is important! Dialogs need to disable and enable successively.
            BeginQuery(chemListView, searchButton, searchingSplashScreen, setIdle);

            try
            {
                var chemicalsList = await toolboxClientService.Client.SearchByCustomIdAsync(document, additionalId);

                chemListView._searchResultChemicalList = chemicalsList;
                if (chemListView._searchResultChemicalList is not null)
                {
                    LoadChemicalList(chemListView._searchResultChemicalList, chemListView.Items, dispatcher, toolboxClientService, cancellationTokenSource, chemStatuses, autoSelected);
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
            finally
            {
                EndQuery(chemListView, searchButton, searchingSplashScreen, setIdle, raiseCanExecuteChanged);
            }
        }

        private void SearchByNameLogic(SearchByDialogBaseControl dialog, IReadOnlyList<ChemicalStatus> chemStatuses = null, bool autoSelected = false)
        {
            _cancellationTokenSource = new CancellationTokenSource();
            var document = DocumentTree.SelectedDocument;
            // no document
            if (document == null)
            {
                return;
            }
            
            SearchByNameLogic(_chemListView, _cancellationTokenSource, document, 
                dialog.SearchButton, dialog.SearchingSplashScreen,
                setIdle: value => IsIdleMode = value,
                raiseCanExecuteChanged: () =>
                {
                    _searchCommand.RaiseCanExecuteChanged();
                    _acceptCommand.RaiseCanExecuteChanged();
                },
                ToolboxClientService, dialog.Dispatcher, EnteredName, 
                SuggestedSearchValues, _settingsService, SearchOptions(), chemStatuses, autoSelected);
        }


        /// <summary>
        /// Search and load chemicals associated to the name.
        /// </summary>
        /// <param name="chemListView"></param>
        /// <param name="cancellationTokenSource"></param>
        /// <param name="document"></param>
        /// <param name="searchButton"></param>
        /// <param name="searchingSplashScreen"></param>
        /// <param name="setIdle">Sets the idle flag</param>
        /// <param name="raiseCanExecuteChanged"></param>
        /// <param name="toolboxClientService"></param>
        /// <param name="dispatcher"></param>
        /// <param name="enteredName"></param>
        /// <param name="suggestedSearchValues"></param>
        /// <param name="settingsService"></param>
        /// <param name="searchOptions"></param>
        /// <param name="chemStatuses"></param>
        /// <param name="autoSelected"></param>
        public static async void SearchByNameLogic(ChemicalListView chemListView, CancellationTokenSource cancellationTokenSource, IDocument document, Button searchButton, Border searchingSplashScreen, Action<bool> setIdle, Action raiseCanExecuteChanged,
            IToolboxClientService toolboxClientService, System.Windows.Threading.Dispatcher dispatcher, string enteredName, ObservableCollection<EditableString> suggestedSearchValues,
            IToolboxSettingsService settingsService, SearchNameOptions searchOptions, IReadOnlyList<ChemicalStatus> chemStatuses, bool autoSelected)
        {
            var enteredNameTrimmed = enteredName.Trim();
            if (string.IsNullOrEmpty(enteredNameTrimmed))
            {
                return;
            }

            if (SynchronizationContext.Current == null)
            {
                SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
            }

            if (document == null)
            {
                return;
            }

            BeginQuery(chemListView, searchButton, searchingSplashScreen, setIdle);

            try
            {
                var chemicalsList = await toolboxClientService.Client.SearchByNameAsync(document, enteredNameTrimmed, searchOptions);
                                 
                chemListView._searchResultChemicalList = chemicalsList;
                if (chemListView._searchResultChemicalList is not null)
                {
                    if (chemListView._searchResultChemicalList.Count > 0)
                    {
                        RememberRecentNameSearch(enteredName, suggestedSearchValues, settingsService);
                    }
                    LoadChemicalList(chemListView._searchResultChemicalList, chemListView.Items, dispatcher, toolboxClientService, cancellationTokenSource, chemStatuses, autoSelected);
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
            finally
            {
                EndQuery(chemListView, searchButton, searchingSplashScreen, setIdle, raiseCanExecuteChanged);
            }
        }

        /// <summary>
        /// Puts the view into searching state
        /// </summary>
        private static void BeginQuery(ChemicalListView chemListView, Button searchButton, Border searchingSplashScreen, Action<bool> setIdle)
        {
            chemListView.BeginItemsUpdate();
            searchButton.Content = Lang.ResourceManager.Translate("SearchDialog.Button.Stop");
            searchingSplashScreen.Visibility = Visibility.Visible;
            setIdle(false);
        }

        /// <summary>
        /// Puts the view back into idle state after a search
        /// </summary>
        public static void EndQuery(ChemicalListView chemListView, Button searchButton, Border searchingSplashScreen, Action<bool> setIdleMode, Action raiseCanExecuteChanged)
        {
            setIdleMode(true);
            try
            {
                chemListView.EndItemsUpdate();
            }
            catch (Exception)
            {
            }
            searchButton.Content = Lang.ResourceManager.Translate("SearchDialog.Button.Search");
            searchingSplashScreen.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Stores a searched CAS number in the recent searches
        /// </summary>
        public static void RememberRecentCasSearch(long enteredCas, ObservableCollection<EditableString> suggestedSearchValues, IToolboxSettingsService settingsService)
        {
            var recentSearches = settingsService.GetValue<List<long>>("General_Recent_CASNumbers");
            if (recentSearches.Contains(enteredCas))
            {
                return;
            }

            if (recentSearches.Count > 0)
            {
                int maxCount = settingsService.GetValue<int>("General_Limits_Recent_CASNumbers_MaxCount");
                if (recentSearches.Count > maxCount)
                {
                    recentSearches = recentSearches.Take(maxCount - 1).ToList();
                }
                suggestedSearchValues.Insert(0, CasNumberIfValid(enteredCas));
                recentSearches.Insert(0, enteredCas);
            }
            else
            {
                suggestedSearchValues.Add(CasNumberIfValid(enteredCas));
                recentSearches.Add(enteredCas);
            }
            settingsService.SetValue("General_Recent_CASNumbers", recentSearches);
        }

        /// <summary>
        /// Stores a searched text in the recent searches kept under the given key
        /// </summary>
        public static void RememberRecentSearch(string enteredName, ObservableCollection<EditableString> suggestedSearchValues, IToolboxSettingsService settingsService, int limit, string key)
        {
            var enteredNameTrimmed = enteredName.Trim();
            var recentSearches = settingsService.GetValue<List<string>>(key) ?? new List<string>();
            if (recentSearches.Contains(enteredNameTrimmed))
            {
                return;
            }

            if (recentSearches.Count > 0)
            {
                if (recentSearches.Count > limit)
                {
                    recentSearches = recentSearches.Take(limit - 1).ToList();
                }
                suggestedSearchValues.Insert(0, new EditableString(enteredNameTrimmed, null));
                recentSearches.Insert(0, enteredNameTrimmed);
            }
            else
            {
                suggestedSearchValues.Add(new EditableString(enteredNameTrimmed, null));
                recentSearches.Add(enteredNameTrimmed);
            }
            settingsService.SetValue(key, recentSearches);
        }

        /// <summary>
        /// Stores a searched chemical name in the recent searches
        /// </summary>
        public static void RememberRecentNameSearch(string enteredName, ObservableCollection<EditableString> suggestedSearchValues, IToolboxSettingsService settingsService)
        {
            int limit = settingsService.GetValue<int>("General_Limits_Recent_SearchedChemicalNames_MaxCount");
            RememberRecentSearch(enteredName, suggestedSearchValues, settingsService, limit, "General_Recent_SearchedChemicalNames");
        }
        #endregion Search

        /// <summary>
        /// Builds a search result from the checked items of the chemical list view
        /// </summary>
        /// <param name="chemListView"></param>
        /// <returns></returns>
        public static BaseSearchResult SavedBaseResult(ChemicalListView chemListView)
        {
            var chList = new List<int>();
            foreach (var item in chemListView.Items)
            {
                var chemItem = item as IChemicalListViewItem;
                if (chemItem.IsCheckable && chemItem.IsChecked)
                {
                    chList.Add(chemItem.ItemIndex - 1);
                }
            }

            return new BaseSearchResult(chemListView._searchResultChemicalList, chList);
        }

        /// <summary>
        /// <para>Put Chemicals in Chemical List.</para>
        /// <para>Args: </para>
        /// <list type="bullet">
        /// <item>list - some instance that implements the IChemicalList interface</item>
        /// <item>items - list</item>
        /// <item>dispatcher - UI dispatcher</item>
        /// <item>toolboxClientService - channel to the server and other services</item>
        /// <item>cancellationTokenSource - There to stop everything at any time</item>
        /// <item>chemStatuses - List of statuses of all chemicals in search result list</item>
        /// <item>autoSelected - Whether or not to auto-select chemicals</item>
        /// </list>
        /// </summary>
        /// <param name="list"></param>
        /// <param name="items"></param>
        /// <param name="dispatcher"></param>
        /// <param name="toolboxClientService"></param>
        /// <param name="cancellationTokenSource"></param>
        /// <param name="chemStatuses"></param>
        /// <param name="autoSelected"></param>
        /// <param name="discoMode"></param>
        
        public static void LoadChemicalList(IChemicalList list, IList items, System.Windows.Threading.Dispatcher dispatcher, IToolboxClientService toolboxClientService,
            CancellationTokenSource cancellationTokenSource, IReadOnlyList<ChemicalStatus> chemStatuses, bool autoSelected, bool discoMode = false)
        {
            ChemicalDataProviderOnDemand dataSource = new ChemicalDataProviderOnDemand(list, toolboxClientService.Client);
            var count = list.Count;
            // list itself contains some kind of empty elements:
            // Every Chemical Item holds reference to additional list, which indicates if the items are loaded or not yet.
            // his extremely important to limit the scope of returned items. It also would require lots of resources.
            var chList = new List<CheckableListViewItem>(count);

            if (chemStatuses != null && chemStatuses.Count != list.Count)
            {
                throw new ArgumentException("Chemicals count different than statuses count!");
            }

            HashSet<int> indexesWithDiscoMethod = chemStatuses != null
                ? chemStatuses.Where(x => x != null && x.DiscoverMethod == ChemicalDiscoverMethod.Read).Select(x => x.IndexInFile)
                    .ToHashSet()
                : new HashSet<int>();
            Dictionary<int, ChemicalStatus> statusesByChemIndex = chemStatuses?.Where(s => s != null)
                .GroupBy(s => s.IndexInChemList).ToDictionary(g => g.Key, g => g.First());
            
                // When many items are in the list, more race conditions should show up, but there are no bigger problems so far,
                // except the generation of app debug logs. It slows down a lot.
                for (int c = 0; c < count; c++)
            {
                // Do not use cancellationTokenSource.Token, would lead to an ObjectDisposeException => it has lapsed already.
                if (cancellationTokenSource != null && cancellationTokenSource.IsCancellationRequested)
                {
                    break;
                }

                var index = c;
                IChemical chemical = list.Chemical(index);
                ChemicalStatus statusForChemical = chemStatuses != null ? chemStatuses[index] : null;
                var checkableItem = new CheckableListViewItem(index + 1, chemical, 0, "", "")
                {
                    Status = statusesByChemIndex != null && statusesByChemIndex.TryGetValue(index, out var indexedStatus) ? indexedStatus : null,
                    GetValueOnDemand = dataSource.GetDataOnDemand
                };

                if (autoSelected)
                {
                    if (statusForChemical != null)
                    {
                        if (indexesWithDiscoMethod.Contains(statusForChemical.IndexInFile))
                        {
                            checkableItem.IsChecked = statusForChemical.DiscoverMethod ==
                                                      ChemicalDiscoverMethod.Read;
                        }
                        else
                        {
                            // Special case - automatically select everything without Disco metadata (e.g, manually extracted)
                            checkableItem.IsChecked = true;
                        }
                    }
                    else
                    {
                        checkableItem.IsChecked = autoSelected || count == 1 &&
                            (statusForChemical == null || statusForChemical.SelectStatus ==
                                ChemicalSelection.StructurallyNonIdentical);
                    }
                    
                }
                else
                {
                    checkableItem.IsChecked = (autoSelected || count == 1) && (statusForChemical == null ||
                                                                               statusForChemical.SelectStatus ==
                                                                               ChemicalSelection
                                                                                   .StructurallyNonIdentical);
                }

                chList.Add(checkableItem);
            }
            if (discoMode)
            {
                var parsedChList = new List<CheckableListViewItem>();
                var manualInputList = new List<CheckableListViewItem>();
                foreach (var item in chList)
                {
                    if (!string.IsNullOrWhiteSpace(item.Sources))
                    {
                        parsedChList.Add(item);
                    }
                    else
                    {
                        manualInputList.Add(item);
                    }
                }

                SortChemList(parsedChList);
                SortChemList(manualInputList);
               
                MergeChemicalLists(parsedChList, manualInputList); // removes second unique id occurences
                var firstManualEntry = manualInputList.FirstOrDefault();
                var firstDatabaseHit = parsedChList.FirstOrDefault();

                // Set group headers
                if (firstDatabaseHit != null)
                {
                    firstDatabaseHit.GroupHeaders.Add(Lang.ResourceManager.Translate("SelectChemicals.Label.FoundInDatabase"));
                }
                else if (firstManualEntry != null)
                {
                    firstManualEntry.GroupHeaders.Add(Lang.ResourceManager.Translate("SelectChemicals.Label.NotFoundInDatabase"));
                }
                if (firstManualEntry != null)
                {
                    firstManualEntry.GroupHeaders.Add(Lang.ResourceManager.Translate("SelectChemicals.Label.UserInputChemical"));
                }

                // Put back lists together with where they belong
                chList.Clear();
                chList.AddRange(parsedChList);
                chList.AddRange(manualInputList);
            }
            else
            {
                // List will be sorted alphabetically using the c# default string comparissons.
                SortChemList(chList);
            }

            for (int i = 0; i < chList.Count; i++)
            {
                chList[i].DisplayIndex = i + 1;
            }

            dispatcher.Invoke(() =>
            {
                foreach (var chem in chList)
                {
                    items.Add(chem);
                }
            });
        }

        private static void MergeChemicalLists(List<CheckableListViewItem> firstList,
            List<CheckableListViewItem> secondList)
        {
            if (secondList.Count > 0)
                return;

            HashSet<Guid> addedUniqueIds = new HashSet<Guid>();
            var newCh = new List<CheckableListViewItem>();
            foreach (var chemItem in firstList)
            {
                if (!addedUniqueIds.Contains(chemItem.Chemical.Id))
                {
                    newCh.Add(chemItem);
                    addedUniqueIds.Add(chemItem.Chemical.Id);
                }
            }

            firstList.Clear();
            firstList.AddRange(newCh);

        }

        /// <summary>
        /// Sort based on the CAS-SMILES relation quality
        /// </summary>
        /// <param name="inoutChemList"></param>
        private static void SortChemList(List<CheckableListViewItem> inoutChemList)
        {
            if (ToolboxInterfaceFlags.PreserveImportedChemicalOrder)
                return;
            // A speedup for chem lists above 100
            if(inoutChemList.Count <= 100)
            {
                inoutChemList.Sort((a, b) =>
                {
                    if (!Enum.TryParse(a?.QsCasSmilesRelation, out RelationQuality relA))
                    {
                        relA = 0;
                    }
                    if (!Enum.TryParse(b?.QsCasSmilesRelation, out RelationQuality relB))
                    {
                        relB = 0;
                    }

                    return relB.CompareTo(relA);
                });
            }
           
        }

        #endregion

        #region Private Methods
        /// <summary>
        /// Stores the list as search result and connects its items to the view
        /// </summary>
        /// <param name="list"></param>
        /// <param name="items"></param>
        /// <param name="chemStatuses"></param>
        /// <param name="autoSelected"></param>
        /// <param name="disco"></param>
        private void LoadChemicalList(IChemicalList list, IList items, IReadOnlyList<ChemicalStatus> chemStatuses,
            bool autoSelected, bool disco)
        {
            // Store result search to update items width when showing items
            // Because item width is not updated during another thread when search is queried
            SearchResultChemicalList = list;

            LoadChemicalList(list, items, _dialog.Dispatcher, ToolboxClientService, _cancellationTokenSource, chemStatuses, autoSelected, disco);
        }

        /// <summary>
        /// When Loading Chemical List returns a list of items, this method fills them in into the list that will be shown to user
        /// </summary>
        /// <param name="list"></param>
        /// <param name="chemStatuses"></param>
        /// <param name="autoSelected"></param>
        /// <param name="discoMode"></param>
        public void LoadChemicalList(IChemicalList list, IReadOnlyList<ChemicalStatus> chemStatuses, bool autoSelected, bool discoMode)
        {
            _cancellationTokenSource = new CancellationTokenSource();
            var items = new List<object>();
            LoadChemicalList( list, items, chemStatuses, autoSelected, discoMode);

            _dialog.Dispatcher.Invoke(() =>
            {
                _chemListView.Items.Clear();
                foreach (var item in items)
                {
                    _chemListView.Items.Add(item);
                }
                _chemListView.NotifySelectedItemsCountChanged();
                _acceptCommand.RaiseCanExecuteChanged();
            });

        }

        /// <summary>
        /// If some other search was taking, then cancel it
        /// </summary>
        public void CancelSearchQueries()
        {
            _cancellationTokenSource?.Cancel();
        }

        /// <summary>
        /// Called when user double clicked item or clicked OK
        /// </summary>
        private void OnOkButtonClicked()
        {
            GetSearchResult();
            _setDialogResult();
        }

        public void CancelSearching()
        {
            _cancellationTokenSource?.Cancel();
        }

        /// <summary>
        /// Called when user clicked the search button
        /// </summary>
        /// <param name="dialog">Dialog control</param>
        private void OnSearchButtonClicked(SearchByDialogBaseControl dialog)
        {

            // IdleMode is a flag that shows if some search is taking. Used in for example, custom ID Search
            if (!IsIdleMode)
            {
                CancelSearchQueries();
                return;
            }

            switch (DialogType)
            {
                case SearchByDialogType.SearchByCAS:
                    SearchByCASLogic(dialog);
                    break;
                case SearchByDialogType.SearchByName:
                    SearchByNameLogic(dialog);
                    break;
                case SearchByDialogType.SearchByCustomId:
                case SearchByDialogType.SearchByIUCLIDId:
                    SearchByCustomIdLogic(dialog);
                    break;
            }
        }

        /// <summary>
        /// Connect Model to the view to manage commands
        /// </summary>
        /// <param name="dialog"></param>
        /// <param name="setDialogResult"></param>
        private void ConnectToView(SearchByDialogBaseControl dialog, ChemicalListView chemListView, Action setDialogResult)
        {
            // Need for searching and updating view
            _dialog = dialog;
            _chemListView = chemListView;

            // Get Item count
            if (_chemListView != null)
            {
                _chemListView.TotalSelectedItemsCountChanged += (sender, args) => { _acceptCommand.RaiseCanExecuteChanged(); };
            }

            // Need for closing dialog, so when it closes it assigns text. This rule will not be necessary for model
            _setDialogResult = setDialogResult;

            // Create commands and attach to view
            CreateDynamicCommand(dialog);
        }

        #region Dynamic vs static commands

        /// <summary>
        /// Dynamic commands on the view are handled in s codebehind
        /// </summary>
        private void CreateDynamicCommand(SearchByDialogBaseControl dialog)
        {
            // Accept can execute only in Idle mode
            SearchCommand = new DelegateCommand(() => OnSearchButtonClicked(_dialog), CanSearch);
            AcceptCommand = new DelegateCommand(OnOkButtonClicked, CanAccept);
        }

        #endregion

        /// <summary>
        /// Cancel whatever search there is as we can no longer use results from any of them,
        /// but it's possible some are stil ongoing (hence not disposed).
        /// </summary> 
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disposes the cancellation token source of the last search
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposing)
                return;

            // Avoid duplicate Cancel call in case this method is invoked twice
            if (_cancellationTokenSource == null)
                return;

            _cancellationTokenSource.Dispose();
            _cancellationTokenSource = null;
        }
        #endregion Public Methods
        #region Private Methods

        private void InitializeRecentCasList()
        {
            switch (DialogType)
            {
                case SearchByDialogType.SearchByCAS:
                    var recentSearches = _settingsService.GetValue<List<long>>("General_Recent_CASNumbers");
                    if (recentSearches is not null)
                    {
                        SuggestedSearchValues = new ObservableCollection<EditableString>(recentSearches.Select( x => CasNumberIfValid(x)).ToList());
                        if (SuggestedSearchValues.Count > 0)
                        {
                            EnteredCas = long.Parse(SuggestedSearchValues[0].Value.Replace("-", "")); //Crash due to cas passing from saved strings, fixed by removing "-" and passed as long
                        }
                    }
                    break;
                case SearchByDialogType.SearchByName:
                    var recentNameSearches = _settingsService.GetValue<List<string>>("General_Recent_SearchedChemicalNames");
                    if (recentNameSearches is not null)
                    {
                        SuggestedSearchValues = new ObservableCollection<EditableString>(recentNameSearches.Select(x => new EditableString(x, null)).ToList());
                        if (SuggestedSearchValues.Count > 0)
                        {
                            EnteredName = SuggestedSearchValues[0].Value;
                        }
                    }
                    break;
                default:break;
            }
        }

        /// <summary>
        /// Formats a CAS number for the suggestions, marking invalid ones in red
        /// </summary>
        private static EditableString CasNumberIfValid(long x)
        {
            if (CasNumber.Validate(x))
                return new EditableString(CasNumber.ToCasString(x, true), null);
            else
                return new EditableString((x).ToString(), Brushes.Red);

        }

        /// <summary>
        /// OK btn command condition
        /// </summary>
        /// <returns>True true used chose substances and controller is in idle mode</returns>
        private bool CanAccept()
        {
            return HaveAnyChemItemsState() && IsIdleMode;
        }

        /// <summary>
        /// Searchbtn commad condition
        /// </summary>
        /// <returns>True if proper enetered val is inserted</returns>
        private bool CanSearch()
        {
            switch (DialogType)
            {
                case SearchByDialogType.SearchByCAS:
                    return EnteredCas > 1000;
                case SearchByDialogType.SearchByName:
                case SearchByDialogType.SearchByCustomId:
                    return !string.IsNullOrEmpty(EnteredName) && !string.IsNullOrEmpty(EnteredName.Trim());
                default:
                    return true;
            }
        }

        /// <summary>
        /// Check if any items are selected
        /// </summary>
        /// <returns>True if 1 or more selected, false otherwise</returns>

        private bool HaveAnyChemItemsState()
        {
            foreach (var item in _chemListView.Items)
            {
                var chemItem = item as IChemicalListViewItem;
                if (chemItem.IsCheckable && chemItem.IsChecked)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Update properties that interests us from Dialog
        /// </summary>
        private void GetSearchResult()
        {
            var chList = new List<int>();

            foreach (var item in _chemListView.Items)
            {
                var checkableListViewItem = item as IChemicalListViewItem;

                if (checkableListViewItem.IsCheckable)
                {
                    if (checkableListViewItem.IsChecked)
                    {
                        // Get list of item which you have to copy
                        chList.Add(checkableListViewItem.ItemIndex - 1);
                    }
                }
            }

            SearchDialogResult = new SearchResult(SearchResultChemicalList,chList);

            switch (DialogType)
            {
                case SearchByDialogType.SearchByCAS:
                    SearchDialogResult.SearchedCas = _enteredCas;
                    break;
                case SearchByDialogType.SearchByName:
                    SearchDialogResult.SearchedName = _enteredName;
                    SearchDialogResult.SearchByNameOption = SearchOptions();
                    break;
                case SearchByDialogType.SearchByCustomId:
                case SearchByDialogType.SearchByIUCLIDId:
                    var idRecord = SelectedAdditionalId;
                    SearchDialogResult.SearchedName = idRecord != null ? $"{idRecord.Name}:{_enteredName}" : "";
                    break;
            }
        }
        /// <summary>
        /// Get customized search options from the view
        /// </summary>
        /// <returns>SearchNameOptions</returns>
        public SearchNameOptions SearchOptions()
        {
            var opt = SearchNameOptions.Contains;
            if (_dialog.CheckboxStartingWith.IsChecked.GetValueOrDefault())
            {
                opt = SearchNameOptions.StartWith;
            }
            else if (_dialog.CheckboxExactMatch.IsChecked.GetValueOrDefault())
            {
                opt = SearchNameOptions.ExactMatch;
            }

            return opt;
        }
        #region Notifier implementation

        /// <summary>
        /// Notify the UI that data changed
        /// </summary>
        /// <param name="property">Changed property name</param>
        private void NotifyPropertyChanged([CallerMemberName] string property = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(property));
        }
        #endregion Notifier implementation
        #endregion
        #endregion

    }
}
