/*
 * Loads the lists behind the gap-filling option panels (data sources, designations, QMRF sources,
 * QSAR methods, forms and model types) from the hub controller into bound collections, then picks
 * a selection for each, often from the awaited SelectedState. The public Load overloads start
 * these loaders on the thread pool: one chooses a loader by store kind, the other by
 * option-section message, and the DataSourceOptionsSection branch calls the kind-based overload
 * twice more. Several handlers forward selection and unit changes back to the hub as state-change
 * requests, and SyncNodes copies activation and selection between two option trees by node name.
 */
namespace Toolbox.UI.WPF.Controls.GapFilling.ViewModels.Options;

using System.ComponentModel;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using CommonServiceLocator;
using RENDALOR.Controls.UoM.Selection.ViewModels;
using RENDALOR.Toolbox.CS.Declarations;
using RENDALOR.Toolbox.CS.Declarations.GapFilling.History;
using RENDALOR.Toolbox.CS.Declarations.GapFilling.Options;
using RENDALOR.Toolbox.CS.Declarations.ToolboxObjectsMetadata;
using RENDALOR.UI.WPF.Tools.Commands;
using RENDALOR.UoM.Interfaces;
using Toolbox.Client.Declarations;
using Toolbox.Client.Declarations.GapFilling;
using Toolbox.Client.Declarations.GapFilling.Services;
using Toolbox.Client.Declarations.Subcategorization;
using Toolbox.General.Objects.Profiling;
using Toolbox.Infrastructure.TTSC;
using Toolbox.UI.WP.GapFilling.Common;
using Toolbox.UI.WPF.Controls.GapFilling.GraphDrawing.Models;
using Toolbox.UI.WPF.Controls.GapFilling.GraphDrawing.ViewModels;
using Toolbox.UI.WPF.Controls.GapFilling.Models;
using Toolbox.UI.WPF.Controls.GapFilling.Models.GapFillingModels;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Descriptor = Toolbox.UI.WPF.Controls.GapFilling.Models.Descriptor;
using SymbolsToolbooxService = RENDALOR.Toolbox.CS.Services.Symbols.SymbolsToolbooxService;
using Toolbox.General.Data;

public partial class OptionsModulesLoader : INotifyPropertyChanged, IOptionNodeContainer
{
    /// <summary>
    /// Set once the sort handler is attached to DestinationQsars, so repeated LoadDestinationQsars
    /// calls do not stack more handlers.
    /// </summary>
    private bool destinationQsarsSortAttached;
    private async Task BuildViewEntitiesTreeAsync()
    {
        await this.TreeChemicals.PopulateAsync();
    }

    private async Task LoadDataSources(bool affectSelection = true)
    {
        // Waits for the current state before contacting the hub, so the method never runs ahead of
        // the state.
        var state = await this.SelectedState;

        // The profile id picks one bit of the profiler flags, e.g. CurrentProfileId 3 gives 1 << 3
        // = 8.
        var sources =
            await this.GapFillingHubController.GetListOfDataSourceProfilersAsync((EnGfProfilerType)(1 << this.CurrentProfileId));

        // SelectedState is read again here; if it now yields a task that has not finished, the
        // method returns before the collections or the selection are touched.
        if (!this.SelectedState.IsCompleted)
        {
            return;
        }

        state = await this.SelectedState;

        // The list is rebuilt from scratch, so descriptors from an earlier load are dropped and
        // earlier references to them no longer belong to DataSources.
        this.DataSources.Clear();
        sources.ToList().ForEach(
            s => this.DataSources.Add(
                new Descriptor(
                    s.Key.Caption,
                    s.Key.Message,
                    ClientDataSourceDescriptorMapper.Map(s))));

        // Among client-use sources, the first whose identifier equals SelectDsClient1UseGuid, or
        // whose name has "TSV" plus "2018" or "FY18", is preferred.
        var clientDataSource = this.DataSources.Where(d => d.Source.DataUseType == (long)DataUseOptions.Client).FirstOrDefault(
            d => (d.Source.Identifier == this.SelectDsClient1UseGuid)
                 || (d.Name.Contains("TSV") && (d.Name.Contains("2018") || d.Name.Contains("FY18"))));

        if (clientDataSource == null)
        {
            // With no such match, any client-use source is taken, and this stays null when
            // DataSources holds none.
            clientDataSource = this.DataSources.Where(d => d.Source.DataUseType == (long)DataUseOptions.Client).FirstOrDefault();
        }

        if (state != null)
        {
            if (state.ReferenceDataId != Guid.Empty)
            {
                // The state stores a Guid, while descriptor identifiers are compared with the
                // value FileIndex.Search returns for it, so the Guid is translated first.
                var index = Helper.FileIndex.Search(state.ReferenceDataId);
                var referenceDataSource = this.DataSources.Where(d => d.Source.DataUseType == (long)DataUseOptions.QmrfReference)
                    .FirstOrDefault(ds => ds.Source.Identifier == index);

                if (referenceDataSource != null)
                {
                    // The QMRF state descriptor is only set when the reference source is found;
                    // otherwise both selections keep their old values.
                    this.SelectedReferenceDataSource = referenceDataSource;
                    this.SelectedQmrfState = this.GapFillingHubController.GetQmrfStateDescriptors(state)
                        .FirstOrDefault(q => q.Key == state.SelectedQmrfStateDescriptorName);
                }
            }

            // A client source whose identifier equals the state's DataId wins over the name-based
            // pick; without one, the earlier choice is kept.
            clientDataSource = this.DataSources.FirstOrDefault(
                          d => (d.DataUse == (long)(DataUseOptions.Client)) && (d.Source.Identifier == state.DataId))
                      ?? clientDataSource;
        }

        // With affectSelection false the list is refreshed but the current SelectedDataSources
        // stays as it was.
        if (affectSelection)
        {
            this.SelectedDataSources = clientDataSource;
        }
    }

    private async Task LoadDataSourcesDesignations()
    {
        var names =
            await this.GapFillingHubController.GetListOfDataSourceStoresAsync(EnDataSourceStoreKind.Designation);

        this.DataSourcesDesignations.Clear();
        names.ToList().ForEach(
            s => this.DataSourcesDesignations.Add(
                new Descriptor(s.Caption, s.Message, ClientDataSourceDescriptorMapper.Map(s))));

        // The first designation is selected whenever the hub returned any; an empty result leaves
        // the previous selection untouched.
        if (this.DataSourcesDesignations.Any())
        {
            this.SelectedDataSourcesDesignation = this.DataSourcesDesignations.First();
        }
    }

    private async Task LoadDestinationQsars()
    {
        var qsars = await this.GapFillingHubController.GetListOfQsarMethodsAsync();

        void SortDestinationQsars()
        {
            this.DestinationQsars.Sort(DescriptorComparer.Comparer);
        }

        if (!this.destinationQsarsSortAttached)
        {
            this.destinationQsarsSortAttached = true;
            this.DestinationQsars.CollectionChanged += (sender, args) => SortDestinationQsars();
        }

        // A null or empty reply returns before Clear, so the collection keeps whatever was loaded
        // earlier.
        if (qsars == null || !qsars.Any())
        {
            return;
        }

        this.DestinationQsars.Clear();
        qsars.ForEach(s => this.DestinationQsars.Add(new Descriptor(s.Value, null, s.Key)));

        // Called explicitly as well, so the list is sorted even when no Add reached the handler.
        SortDestinationQsars();

        if (this.DestinationQsars.Any())
        {
            // The previously chosen method is reselected by source id; if it is gone the first
            // entry in sorted order is used.
            this.SelectedDestinationQsars =
                this.DestinationQsars.FirstOrDefault(d => d.Source == this.LastSelectedDestQsarId)
                ?? this.DestinationQsars.First();
        }
    }

    private async Task LoadForms()
    {
        var forms = this.GapFillingHubController.GetListOfQsarForms();

        this.QsarForms.Clear();
        // Each key/value pair becomes a descriptor with the value as caption, no message and the
        // key as source.
        forms.ToList().ForEach(s => this.QsarForms.Add(new Descriptor(s.Value, null, s.Key)));

        if (this.QsarForms.Any())
        {
            this.SelectedQsarForm = this.QsarForms.First();
        }
    }

    private async Task LoadModels()
    {
        var models = await this.GapFillingHubController.GetListOfModelTypesAsync();

        this.QsarModels.Clear();
        models.ToList().ForEach(s => this.QsarModels.Add(new Descriptor(s.Value, null, s.Key)));

        if (this.QsarModels.Any())
        {
            this.SelectedQsarModel = this.QsarModels.First();
        }
    }

    /// <summary>
    /// Like LoadDataSources but for property-descriptor profilers; the QMRF selection depends on
    /// the state's LinkToQmrfData flag.
    /// </summary>
    private async Task LoadQmrfDataSources(bool affectSelection = true)
    {
        var sources =
            await this.GapFillingHubController.GetListOfDataSourceProfilersAsync(
                EnGfProfilerType.PropertiesDescriptors);

        this.QmrfDataSources.Clear();
        sources.ToList().ForEach(
            s => this.QmrfDataSources.Add(
                new Descriptor(
                    s.Key.Caption,
                    s.Key.Message,
                    ClientDataSourceDescriptorMapper.Map(s))));

        // Unlike LoadDataSources, the state is awaited only after the list is rebuilt.
        var state = await this.SelectedState;

        // When LinkToQmrfData is false the selection becomes null; otherwise a chemical-property
        // source is first matched to the state's ReferenceDataId, used only when that is not
        // empty, then to the selected client source's identifier.
        var selectedDs = state.LinkToQmrfData
                             ? this.QmrfDataSources.FirstOrDefault(
                                   d => (d.DataUse == (long)DataUseOptions.ChemPropertyData)
                                        && (state.ReferenceDataId != Guid.Empty && d.Source.Identifier == state.ReferenceDataId))
                               ?? this.QmrfDataSources.FirstOrDefault(
                                   d =>
                                       (d.DataUse == (long)DataUseOptions.ChemPropertyData)
                                       && (d.Source.Identifier == this.SelectedDataSources?.Source.Identifier))
                               ?? this.QmrfDataSources.FirstOrDefault(
                                   d => (d.DataUse == (long)DataUseOptions.ChemPropertyData)
                                        && (d.Source.Identifier == d.Source.Identifier)) : null;

        if (affectSelection)
        {
            this.SelectedQmrfDataSource = selectedDs;
        }
    }

    /// <summary>
    /// Starts one loader without awaiting it; a fault is only logged through the OnlyOnFaulted
    /// continuation and never reaches the caller.
    /// </summary>
    public void Load(EnDataSourceStoreKind kind, bool affectSelection = true)
    {
        if (kind == EnDataSourceStoreKind.DataSource)
        {
            Task.Run(() => this.LoadDataSources(affectSelection)).ContinueWith(
                (task) => Logger.LogToAll(task.Exception?.GetAllMessages(), this.ToString(), EnLogMessageType.Error, EnLogEvent.GapFilling, EnLogTarget.GapFillingLogFile), TaskContinuationOptions.OnlyOnFaulted);

            return;
        }

        // The kind must equal this exact flag combination; a kind that matches none of the three
        // branches starts nothing.
        if (kind == (EnDataSourceStoreKind.QmrfData | EnDataSourceStoreKind.ChemProp))
        {
            Task.Run(() => this.LoadQmrfDataSources(affectSelection)).ContinueWith(
                (task) => Logger.LogToAll(task.Exception?.GetAllMessages(), this.ToString(), EnLogMessageType.Error, EnLogEvent.GapFilling, EnLogTarget.GapFillingLogFile), TaskContinuationOptions.OnlyOnFaulted);

            return;
        }

        if (kind == EnDataSourceStoreKind.Designation)
        {
            Task.Run(this.LoadDataSourcesDesignations).ContinueWith(
                (task) => Logger.LogToAll(task.Exception?.GetAllMessages(), this.ToString(), EnLogMessageType.Error, EnLogEvent.GapFilling, EnLogTarget.GapFillingLogFile), TaskContinuationOptions.OnlyOnFaulted);
        }
    }

    /// <summary>
    /// Runs on the thread pool and returns at once; a message that matches no case does nothing.
    /// </summary>
    public void Load(string message)
    {
        Task.Run(
            async () =>
                {
                    var state = await this.SelectedState;

                    switch (message)
                    {
                        case Messages.ModelingOptionsSection:
                            this.LoadQsarMethods();
                            break;
                        case Messages.PredictionModelingOptionsSection:
                            // Holdouts come from the reference holdout-set source when the state
                            // links to hold-out data, otherwise from the selected client source.
                            if (state.LinkToHoldOutData)
                            {
                                this.Holdouts = await this.GapFillingHubController.GetListOfHoldoutsAsync(
                                                    this.SelectedReferenceHoldoutSetDataSource);
                            }
                            else
                            {
                                this.Holdouts = await this.GapFillingHubController.GetListOfHoldoutsAsync(
                                                    this.SelectedDataSources);
                            }
                            this.LoadQsarMethods();
                            break;
                        case Messages.DestinationQsarOptionsSection:
                            // Methods load before locked options reset and the position is copied
                            // from the state afterwards.
                            await this.LoadDestinationQsars();
                            await this.ResetLockedOptions();
                            this.OptedPosition = state.Position;
                            break;
                        case Messages.State:
                            this.RaisePropertyChanged(nameof(this.SelectedCompound));

                            break;
                        case Messages.DataSourceOptionsSection:
                            this.DataSelectionView.Load();

                            if (state.ReferenceHoldoutSetDataId != Guid.Empty)
                            {
                                // Set only when the state names a holdout set; the lookup compares
                                // the Guid directly with identifiers and yields null when none
                                // matches.
                                this.SelectedReferenceHoldoutSetDataSource = this.DataSources.FirstOrDefault(
                                    d => d.Source.Identifier == state.ReferenceHoldoutSetDataId);
                            }

                            // These two calls go through the kind-based overload, so they run in
                            // the background and are not awaited here.
                            this.Load(EnDataSourceStoreKind.Designation);
                            this.Load(EnDataSourceStoreKind.QmrfData | EnDataSourceStoreKind.ChemProp);
                            break;
                    }
                });
    }

    private void LoadPredictionModelsOptions()
    {
        LogManager.LoadLoggerNamespace(Logger.DefaultNamespace + ".LoadPredictionModelsOptions");
        QsarOptions qsarOptions = new QsarOptions();
        qsarOptions.LoadFromFile();

        // The QSAR view gets ServiceLocator.Current when its DataContext is null or is that
        // locator; otherwise a property named Data_ plus the context constant is read by
        // reflection, and the context is null when no such property exists.
        var context = object.Equals(this.DestinationQsarModelingControlView.DataContext, ServiceLocator.Current)
                      || this.DestinationQsarModelingControlView.DataContext == null
                          ? ServiceLocator.Current
                          : this.DestinationQsarModelingControlView.DataContext.GetType().GetProperty($"Data_{ConstantsDs.DsDestinationQsarContext}")?.GetValue(this.DestinationQsarModelingControlView.DataContext);

        this.DestinationQsarModelingControlView.LoadAndParseState(
            qsarOptions.OptionState,
            context: context);
    }

    private void LoadPredictionsViewModelAndState()
    {
        var stateViewOptions = new GapFillingViewOptions();
        stateViewOptions.LoadFromFile();

        this.SelectedState.ContinueWith(
            t =>
                {
                    // Result is read inside the continuation, so it is only reached after
                    // SelectedState has finished.
                    var state = t.Result;
                    state.LoadedStateFilter = (byte)stateViewOptions.Filter;
                    var e = new GapFillingStateEvent(state, GapFillingEventType.StateChanged);
                });
    }

    /// <summary>
    /// Walks structures recursively and, for each node, takes state from the model node with the
    /// same name at the same level; nodes without a match are left unchanged.
    /// </summary>
    public void SyncNodes(IEnumerable<OptionNode> model, IEnumerable<OptionNode> structures)
    {
        structures.ToList().ForEach(
            n =>
                {
                    var node = model.FirstOrDefault(x => n.Name == x.Name);

                    if (node != null)
                    {
                        // Children are synced before the node's own activation is applied and its
                        // command run.
                        this.SyncNodes(node.Children, n.Children);

                        if (n.CanBeActivated && node.CanBeActivated)
                        {
                            // Activation is copied only when both nodes can be activated, and an
                            // active node then runs its command if CanExecute allows it.
                            n.IsActive = node.IsActive;

                            if (n.IsActive && n.CommandAction.CanExecute(null))
                            {
                                n.CommandAction.Execute(null);
                            }
                        }

                        // A null IsSelected on the model node means there is no value to copy, so
                        // the target keeps its own.
                        if (node.IsSelected != null)
                        {
                            n.IsSelected = node.IsSelected.Value;
                        }
                    }
                });
    }

    private void RequestViewUpdate(Guid guid)
    {
        // An empty Guid or a source missing from DataSources leaves the chart unchanged.
        if (guid == Guid.Empty)
        {
            return;
        }

        var index = Helper.FileIndex.Search(guid);

        var dataSource = this.DataSources.FirstOrDefault(ds => ds.Source.Identifier == index);

        if (dataSource == null)
        {
            return;
        }

        var lineView = (LineViewControl)this.DefaultView.GetChart();
        var filter = lineView.DefaultFilter();
        var valueSrc = SymbolsToolbooxService.Symbols.GfStateInfoParameterValues(NamesForCompoundGf.ValueSrc);
        // Points whose source parameter takes this symbol value are placed in the NotIsActived
        // state, and the filter is tagged with the source name.
        filter.Update(lineView, new Dictionary<PointState, IEnumerable<int>> { { PointState.NotIsActived, new[] { valueSrc } } });

        var filterReason = new GFStateFilterByParamValue(dataSource.Name);

        lineView.ApplyFilter(filter, filterReason);
    }

    private void DesignationTreeControl_NodeSelected(object sender, ChemicalNodeEventArg e)
    {
        this.ChemIdentifierSelectedChanged(this, e);
    }

    private async Task ResetLockedOptions()
    {
        await Task.Run(
            () =>
                {
                    // Resets every QSAR option on the thread pool so the awaiting caller is not
                    // blocked.
                    foreach (var o in this.QsarOptions)
                    {
                        o.ResetLook();
                    }
                });
    }

    private async void DesignationTreeControl_QueryChanged(object? sender, EventArgs e)
    {
        // The selected compound ids are sent as a state change keyed by the selected-compounds
        // path, paired with the identifier of the current data source.
        var selectedChemicals = await this.TreeChemicals.GetSelectedCompoundsIdsAsync();

        this.RaiseStateChanged(
                    SymbolsToolbooxService.Symbols.GfStateParameterPaths(NamesForCompoundGf.SelectedCompounds),
                    new Tuple<Guid, IEnumerable<Guid>>(this.SelectedData.Source.Identifier, selectedChemicals));
    }

    private void UoMSelectorControl_SelectUnitChanged(object? sender, EventArgs eventArgs)
    {
        var selector = (UoMSelectorViewModel)sender!;

        // Runs only when the value should survive a unit change, a previous unit is known and the
        // property is numeric.
        if (this.KeepValueOnUnitChange && this.LastUoM != null && this.SelectedProperty.IsNumberType)
        {
            double? val;
            string newVal = null;

            // If the property's state string parses as a number, that number is sent along with
            // the string value; otherwise NumberValue is sent and newVal stays null.
            if (double.TryParse(
                    this.SelectedProperty.ToStateString(this.SelectedState.Result),
                    out var n))
            {
                val = n;
                newVal = this.SelectedProperty.StringValue.ToString();
            }
            else
            {
                val = this.SelectedProperty.NumberValue;
            }

            // The request carries the value with the previous unit as its original unit; the
            // parameter path is passed only when a string value exists, otherwise both trailing
            // arguments are null.
            this.GapFillingHubController.RequestNewState(
                this.SelectedProperty.Destination,
                new Dictionary<string, object>
                {
                    {
                        NamesForCompoundGf.ResultValue,
                        val
                    },
                    {
                        NamesForToolboxGapFilling.ResultOriginalUnit,
                        this.LastUoM
                    }
                },
                CancellationToken.None,
                newVal == null
                    ? null
                    : SymbolsToolbooxService.Symbols.GfStateParameterPaths(NamesForCompoundGf.ResultValue),
                newVal);
        }
    }

    /// <summary>
    /// Forwards to the modeling view, while RaisePredictionStateChanged forwards to the destination
    /// QSAR summary view.
    /// </summary>
    public void RaiseStateChanged(string key, object value)
    {
        this.ModelingControlView.RaiseStateChanged(key, value);
    }

    public void RaisePredictionStateChanged(string key, object value)
    {
        this.DestinationQsarModelingControlView.DestinationQsarSummaryView.RaiseStateChanged(key, value);
    }

    public void RaisePropertyChanged(string propertyName)
    {
        this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
