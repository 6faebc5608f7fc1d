using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using RENDALOR.Toolbox.CS.Declarations.GapFilling.Options;
using RENDALOR.UoM.Interfaces;
using Toolbox.Client;
using Toolbox.Client.Declarations.GapFilling.Services;
using Toolbox.UI.WPF.Controls.GapFilling.Models;

namespace Toolbox.UI.WPF.Controls.GapFilling.ViewModels.Options
{
    /// <summary>
    /// The data sources, QSAR methods and model forms the options offer (the loader's data source handlers work on them).
    /// </summary>
    public partial class OptionsModulesLoader
    {
        private IGapFillingHubController gapFillingHubController;

        /// <summary>
        /// Gets or sets where the data sources and QSAR methods come from (the client's toolbox objects).
        /// </summary>
        public IGapFillingHubController GapFillingHubController
        {
            // Created on first read from ClientService.Client unless one was set before; setting
            // null makes the next read create a new one.
            get => gapFillingHubController ??= new GapFillingHubController(ClientService.Client);
            set => gapFillingHubController = value;
        }

        /// <summary>
        /// Gets or sets the state of the tool the data sources are chosen for.
        /// </summary>
        public Task<GfToolState> SelectedState { get; set; } = Task.FromResult(new GfToolState());

        /// <summary>
        /// Gets or sets the kind of profiler (bit index of <see cref="EnGfProfilerType"/>) the data sources are listed for.
        /// </summary>
        public int CurrentProfileId { get; set; } = 1;

        /// <summary>
        /// Gets or sets the data source of the client chosen first when there is no other choice.
        /// </summary>
        public Guid SelectDsClient1UseGuid { get; set; }

        /// <summary>
        /// Cleared and refilled on every load. Reference and holdout-set lookups search this list.
        /// </summary>
        public ObservableCollection<Descriptor> DataSources { get; } = new ObservableCollection<Descriptor>();

        public ObservableCollection<Descriptor> DataSourcesDesignations { get; } = new ObservableCollection<Descriptor>();

        public ObservableCollection<Descriptor> QmrfDataSources { get; } = new ObservableCollection<Descriptor>();

        public ObservableCollection<Descriptor> DestinationQsars { get; } = new ObservableCollection<Descriptor>();

        public ObservableCollection<Descriptor> QsarForms { get; } = new ObservableCollection<Descriptor>();

        public ObservableCollection<Descriptor> QsarModels { get; } = new ObservableCollection<Descriptor>();

        /// <summary>
        /// These are plain auto-properties, so setting a selection raises no PropertyChanged by
        /// itself.
        /// </summary>
        public Descriptor SelectedDataSources { get; set; }

        /// <summary>
        /// Holds the same value as SelectedDataSources, under another name.
        /// </summary>
        public Descriptor SelectedData => SelectedDataSources;

        public Descriptor SelectedDataSourcesDesignation { get; set; }

        public Descriptor SelectedReferenceDataSource { get; set; }

        public Descriptor SelectedReferenceHoldoutSetDataSource { get; set; }

        public Descriptor SelectedQmrfDataSource { get; set; }

        public KeyValuePair<string, GfDataSourceOptions> SelectedQmrfState { get; set; }

        public Descriptor SelectedDestinationQsars { get; set; }

        public Descriptor SelectedQsarForm { get; set; }

        public Descriptor SelectedQsarModel { get; set; }

        /// <summary>
        /// Gets or sets the QSAR method chosen last (chosen again when the list is loaded anew).
        /// </summary>
        public GfDataSourceOptions LastSelectedDestQsarId { get; set; }

        /// <summary>
        /// Replaced as a whole by each holdout request, never edited in place.
        /// </summary>
        public IReadOnlyList<string> Holdouts { get; set; } = new List<string>();

        /// <summary>
        /// Gets or sets the position of the state chosen by the user.
        /// </summary>
        public int? OptedPosition { get; set; }

        /// <summary>
        /// Gets or sets the chemical shown in the state's summary.
        /// </summary>
        public object SelectedCompound { get; set; }

        /// <summary>
        /// Gets the options of the QSAR methods.
        /// </summary>
        public QsarOptions QsarOptions { get; } = new QsarOptions();

        /// <summary>
        /// Gets the chemicals of the state as a tree (to choose chemicals from).
        /// </summary>
        public ChemicalTree TreeChemicals => treeChemicals ??= new ChemicalTree(() => ViewModel?.ChemicalList);

        /// <summary>
        /// Created on first access. The delegate reads ViewModel anew each time it is called, so it
        /// may return null.
        /// </summary>
        private ChemicalTree treeChemicals;

        /// <summary>
        /// Gets the views where the data sources and the modelling are set.
        /// </summary>
        public DataSelectionView DataSelectionView { get; } = new DataSelectionView();

        public ModelingControlView ModelingControlView { get; } = new ModelingControlView();

        public DestinationQsarModelingControlView DestinationQsarModelingControlView { get; } = new DestinationQsarModelingControlView();

        /// <summary>
        /// Gets the drawn view the data source filter applies to (the active one).
        /// </summary>
        public ChartHost DefaultView => new ChartHost(() => ViewModel?.ActiveModel);

        /// <summary>
        /// Gets the data sources the server agreed to.
        /// </summary>
        public DataSourceService DataSourceService { get; } = new DataSourceService();

        /// <summary>
        /// Gets the items of the queries' sources (parameter lists).
        /// </summary>
        public QuerySourceService QuerySourceService { get; } = new QuerySourceService();

        /// <summary>
        /// Gets or sets the property of the state being edited, whose value is kept when its unit changes.
        /// </summary>
        public GfStateProperty SelectedProperty { get; set; } = new GfStateProperty();

        /// <summary>
        /// Off by default, in which case a unit change requests no new state.
        /// </summary>
        public bool KeepValueOnUnitChange { get; set; }

        /// <summary>
        /// Gets or sets the unit the edited value was in before the unit changed.
        /// </summary>
        public IUnitInfo LastUoM { get; set; }

        /// <summary>
        /// Loads the QSAR methods' models and forms.
        /// </summary>
        private void LoadQsarMethods()
        {
            // Neither task is awaited, so the method returns before the models arrive and faults
            // in either are not observed here.
            _ = LoadModels();
            _ = LoadForms();
        }

        private bool IsModelSelectionAvailable() => QsarModels.Count > 0;

        private bool IsQueryModelSelectionAvailable() => DestinationQsars.Count > 0;
    }
}
