using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using RENDALOR.Toolbox.CS.Declarations.GapFilling.Options;
using Toolbox.General;
using Toolbox.General.Predictions;
using Toolbox.Infrastructure;
using Toolbox.UI.WP.GapFilling.Common;
using Toolbox.UI.WPF.Controls.GapFilling.GraphDrawing.CustomEventArgs;
using Toolbox.UI.WPF.Controls.GapFilling.GraphDrawing.Models;
using Toolbox.UI.WPF.Controls.GapFilling.GraphDrawing.ViewModels;
using Toolbox.UI.WPF.Controls.GapFilling.Models;
using Toolbox.UI.WPF.Controls.GapFilling.Models.GapFillingModels;
using Toolbox.UI.WPF.Controls.GapFilling.Properties;
using Colors = System.Windows.Media.Colors;
using MessageBox = System.Windows.MessageBox;

namespace Toolbox.UI.WPF.Controls.GapFilling.ViewModels.Options;

/// <summary>
/// Loads and updates Sessions Modules in response to various conditions.
/// </summary>
[System.ComponentModel.Composition.PartCreationPolicy(System.ComponentModel.Composition.CreationPolicy.NonShared)]
[System.ComponentModel.Composition.Export(typeof(OptionsModulesLoader))]
public partial class OptionsModulesLoader : INotifyPropertyChanged, IOptionNodeContainer
{
    /// <summary>
    /// Gets or sets the invert marked points option node.
    /// </summary>
    public OptionNode InvertMarkedPoints { get; set; }

    /// <summary>
    /// Gets or sets the use recalculate equation option node.
    /// </summary>
    public OptionNode UseRecalcEquation { get; set; }

    /// <summary>
    /// Gets or sets the change descriptor units option node.
    /// </summary>
    public OptionNode ChangeDescriptorUnits { get; set; }

    /// <summary>
    /// Gets or sets the edit descriptor options option node.
    /// </summary>
    public OptionNode EditDescriptorOptions { get; set; }

    /// <summary>
    /// Gets or sets the select TreeDesignation descriptor option node.
    /// </summary>
    public OptionNode SelectEndpointTreeDescriptor { get; set; }

    /// <summary>
    /// Gets or sets the create bins option node.
    /// </summary>
    public OptionNode CreateBinsOptionNode { get; set; }

    /// <summary>
    /// Gets or sets the model qsar option node.
    /// </summary>
    public OptionNode ModelQSAR { get; set; }

    /// <summary>
    /// Gets or sets the calculation options option node.
    /// </summary>
    public OptionNode CalculationOptions { get; set; }

    /// <summary>
    /// Gets or sets the prediction approach menu node.
    /// </summary>
    public OptionNode PredictionApproach { get; set; }

    /// <summary>
    /// Gets or sets the use target data for prediction menu node.
    /// </summary>
    public OptionNode UseTargetDataForPrediction { get; set; }

    /// <summary>
    /// Gets or sets the don't use target data for prediction menu node.
    /// </summary>
    public OptionNode DontUseTargetDataForPrediction { get; set; }

    /// <summary>
    /// Gets or sets the set units on plot menu node.
    /// </summary>
    public OptionNode SetUnitsInFigure { get; set; }

    /// <summary>
    /// Gets or sets the visual options menu node.
    /// </summary>
    public OptionNode VisualOptions { get; set; }

    /// <summary>
    /// Gets or sets the show data ranges menu node.
    /// </summary>
    public OptionNode ShowAxisRanges { get; set; }

    /// <summary>
    /// Gets or sets the show confidence intervals menu node
    /// </summary>
    public OptionNode ShowConfidenceIntervals { get; set; }

    /// <summary>
    /// Gets or sets the show inter-correlations menu node.
    /// </summary>
    public OptionNode ShowIntercorrelationsView { get; set; }

    /// <summary>
    /// Gets or sets the Information menu node.
    /// </summary>
    public OptionNode Information { get; set; }

    /// <summary>
    /// Gets or sets the menu node for the trigger legend.
    /// </summary>
    public OptionNode TriggerLegend { get; set; }

    /// <summary>
    /// Gets or sets the menu node used for details on focused chemical.
    /// </summary>
    public OptionNode DetailsOfFocusedChemical { get; set; }

    /// <summary>
    /// Gets or sets the differences to target menu node.
    /// </summary>
    public OptionNode DifferencesToTarget { get; set; }

    /// <summary>
    /// Gets or sets the Selections in region menu node.
    /// </summary>
    public OptionNode SelectionInRegion { get; set; }

    /// <summary>
    /// Gets or sets the details of target menu node.
    /// </summary>
    public OptionNode DetailsOfTarget { get; set; }

    /// <summary>
    /// Gets or sets the calculate Q2 menu node.
    /// </summary>
    public OptionNode CalculateQ2 { get; set; }

    /// <summary>
    /// Gets or sets the save model menu node.
    /// </summary>
    public OptionNode SaveModel { get; set; }

    /// <summary>
    /// Gets or sets the save domain as category menu node.
    /// </summary>
    public OptionNode SaveDomainAsCategory { get; set; }

    /// <summary>
    /// Gets or sets the show domain menu node.
    /// </summary>
    public OptionNode ShowDomain { get; set; }

    /// <summary>
    /// Gets or sets the subcategorize menu node.
    /// </summary>
    public OptionNode Subcategorize { get; set; }

    /// <summary>
    /// Gets or sets the mark chemicals by weight of evidence
    /// </summary>
    public OptionNode MarkChemicalsByWS { get; set; }

    /// <summary>
    /// Gets or sets the mark outliers option node.
    /// </summary>
    public OptionNode MarkOutliers { get; set; }

    /// <summary>
    /// Gets or sets the build model option node.
    /// </summary>
    public OptionNode BuildModel { get; set; }

    /// <summary>
    /// Gets or sets the restore model option node.
    /// </summary>
    public OptionNode RestoreModel { get; set; }

    /// <summary>
    /// Gets or sets the use original equation option node.
    /// </summary>
    public OptionNode UseOriginalEquation { get; set; }

    /// <summary>
    /// Gets or sets the discard selection node.
    /// </summary>
    public OptionNode RemoveMarkedPoints { get; set; }

    /// <summary>
    /// Gets or sets the clear marks node.
    /// </summary>
    public OptionNode ClearExistingMarks { get; set; }

    /// <summary>
    /// Gets or sets the Refresh Node for redrawing the plot.
    /// </summary>
    public OptionNode RedrawPlotNode { get; set; }

    /// <summary>
    /// Gets or sets the miscellaneous tab
    /// </summary>
    public OptionNode Miscellaneous { get; set; }

    /// <summary>
    /// Gets or sets the copy picture node
    /// </summary> 
    public OptionNode CopyPicture { get; set; }

    /// <summary>
    /// Initializes a new instance of the <see cref="OptionsModulesLoader"/> class.
    /// </summary>
    public OptionsModulesLoader()
    {
    }

    #region PropertyChanged Event Members

    /// <summary>
    /// Occurs when a property value changes.
    /// </summary>
    public event PropertyChangedEventHandler PropertyChanged = delegate { };

    /// <summary>
    /// Executes notification of property changed events.
    /// </summary>
    /// <param name="propertyName">
    /// Name of the property.
    /// </param>
    [NotifyPropertyChangedInvocator]
    protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    #endregion

    /// <summary>
    /// Gets the option configurations by prediction approach.
    /// </summary>
    /// <param name="predictionApproach">
    /// The prediction approach.
    /// </param>
    /// <param name="optionNodes">
    /// The option nodes.
    /// </param>
    /// <returns>
    /// </returns>
    internal IEnumerable<OptionNode> GetOptionConfigByPredictionApproach(ToolboxPredictionApproach predictionApproach, IEnumerable<OptionNode> optionNodes)
    {
        IEnumerable<OptionNode> results = null;
        // The previous nodes are read once into a list because they are searched again for every
        // new node.
        var nodesAsList = optionNodes.ToList();
        switch (predictionApproach)
        {
            case ToolboxPredictionApproach.ReadAcross:
                results = GetReadAcrossNodes();
                break;
            case ToolboxPredictionApproach.Trend:
                results = GetTrendNodes();
                break;
            case ToolboxPredictionApproach.QsarSetModel:
            case ToolboxPredictionApproach.QsarBuildModel:
                results = GetQSARNodes();
                break;
            case ToolboxPredictionApproach.IndependAssessments:
                results = GetIndependentMOANodes();
                break;
            case ToolboxPredictionApproach.SimilarAssessments:
                results = GetSimilarMOANodes();
                break;
        }

        // The nodes are materialized once, so the instances whose selection is copied below are
        // the same ones returned to the caller. A lazy sequence read twice could build new nodes
        // and lose the copied choices.
        var resultsArray = results as OptionNode[] ?? results.ToArray();
        CopyViewTypesFromSelectedNodes(nodesAsList, resultsArray);
        return resultsArray;
    }

    /// <summary>
    /// If the user had options selected previously (Structural theory # elements,
    /// this moves them over to the new instances it creates.
    /// </summary>
    /// <param name="existingNodes">
    /// The existing option nodes.
    /// </param>
    /// <param name="newNodes">
    /// The new nodes.
    /// </param>
    private void CopyViewTypesFromSelectedNodes(IEnumerable<OptionNode> existingNodes, IEnumerable<OptionNode> newNodes)
    {
        newNodes.ToList().ForEach(node =>
        {
            // An old node matches on a case-insensitive name, and its type must be the new node's
            // type or derive from it. New nodes with no match keep their own selection.
            OptionNode found = existingNodes.FirstOrDefault(x => node.Name.Equals(x.Name, StringComparison.InvariantCultureIgnoreCase) && node.GetType().IsAssignableFrom(x.GetType()));
            if (found != null)
            {
                // A null selection on the old node carries over as false, so the new node never
                // gets null this way.
                node.IsSelected = found.IsSelected ?? false;
            }
        });
    }

    /// <summary>
    /// Gets the descriptor dictionary.
    /// </summary>
    /// <param name="descriptors">
    /// The descriptors.
    /// </param>
    /// <param name="dataSource">
    /// The data source.
    /// </param>
    /// <returns>
    /// </returns>
    private Dictionary<Descriptor, GfDataSourceOptions> GetDescriptorDictionary(IEnumerable<Descriptor> descriptors, GfDataSourceOptions dataSource)
    {
        var descriptorsDictionary = new Dictionary<Descriptor, GfDataSourceOptions>();
        // The data source must be a ClientDataSourceOptions, or the cast throws
        // InvalidCastException.
        var localDataSource = (ClientDataSourceOptions)dataSource;
        foreach (var descriptor in descriptors)
        {
            if (descriptor.Name.Equals(localDataSource.Caption, StringComparison.InvariantCultureIgnoreCase))
            {
                // Add throws ArgumentException on a repeated key, so the descriptors must be
                // distinct.
                descriptorsDictionary.Add(descriptor, dataSource);
            }
            else
            {
                // Matching here is by exact name, while the check above ignores case. The value is
                // null when no X descriptor has that name.
                var selectedXDescriptor = ViewModel.ChemicalList.StateEntryOption.XDescriptors.Select(x => x.Item1).FirstOrDefault(x => x.Name == descriptor.Name);
                descriptorsDictionary.Add(descriptor, selectedXDescriptor);
            }
        }
        return descriptorsDictionary;
    }

    /// <summary>
    /// Invalidates all of the visible nodes.
    /// </summary>
    public void InvalidateActivated(IEnumerable<OptionNode> optionNodes)
    {
        optionNodes.ToList().ForEach(x =>
        {
            // Nodes that are unselected or unset are turned off. Selected nodes are left as they
            // are and are never turned on here.
            if (x.IsSelected is null or false)
            {
                x.IsActivated = false;
            }
        });
    }

    /// <summary>
    /// Sets the loaded modules in the options tree.
    /// </summary>
    /// <param name="optionNodes">
    /// The option nodes.
    /// </param>
    public void Invalidate(IEnumerable<OptionNode> optionNodes)
    {
        // The work is queued on the UI thread and this method returns before it runs. Callers off
        // the UI thread can use it, but they see no change at return.
        Application.Current.Dispatcher.InvokeAsync(() =>
        {
            if (ViewModel.ChemicalList.StateInformation.EquationOption.useRecalcEquation)
            {
                // With the recalculated equation in use, every GapFillingView is turned off and
                // the option is shown as selected. The warning appears only if some view was
                // actually on.
                ToggleViewActivated<GapFillingView>(false, MessagesResources.GF_0104_OptionsModulesLoader_ViewLoaderWarning);
                UseRecalcEquation.IsSelected = true;
            }
            else
            {
                // Without the recalculated equation, only the axis units are brought in line with
                // the chosen descriptor.
                ApplyUnitConversions();
            }
        });
    }

    /// <summary>
    /// Determines if a descriptor view is activated.
    /// </summary>
    /// <returns>bool</returns>
    private bool ValidateDescriptorViewActivation()
    {
        // Any activated view at all fails the check and clears the node's selection, whatever the
        // kind of view.
        bool found = this.ViewModel.Views.Any(view => view.IsActivated);
        if (found)
        {
            this.DescriptorsData.IsSelected = false;
            return false;
        }

        return true;
    }

    /// <summary>
    /// Determines if a filter data view is activated.
    /// </summary>
    /// <returns>bool</returns>
    private bool ValidateFilterDataViewActivation()
    {
        bool found = this.ViewModel.Views.Any(view => view.IsActivated);
        if (found)
        {
            this.SelectFilterData.IsSelected = false;
            return false;
        }

        return true;
    }

    /// <summary>
    /// Determines if a model QSAR view is activated.
    /// </summary>
    /// <returns>bool</returns>
    private bool ValidateModelQsarViewActivation()
    {
        bool found = this.ViewModel.Views.Any(view => view.IsActivated);
        if (found)
        {
            this.ModelQSAR.IsSelected = false;
            return false;
        }

        return true;
    }

    /// <summary>
    /// Determines if a gap filling view is activated.
    /// </summary>
    /// <returns>bool</returns>
    private bool ValidateGapFillingViewActivation()
    {
        bool found = this.ViewModel.Views.Any(view => view.IsActivated);
        if (found)
        {
            this.GapFillingApproach.IsSelected = false;
            return false;
        }

        return true;
    }

    /// <summary>
    /// Executed when something requests chemical details.
    /// </summary>
    /// <param name="parameter">
    /// The parameter.
    /// </param>
    private void ExecuteChemicalDetailsRequested(object parameter)
    {
        // we need the scatter plot selected
        if (this.ViewModel.ActiveView is CartesianPointView)
        {
            if (this.ViewModel.ActiveModel is LineViewControl view)
            {
                // show the details of focused chemical
                this.Contract.RequestPointDetails(view.GetFocusedPoints(), this.ViewModel.ChemicalList);
            }
        }
    }

    /// <summary>
    /// Determines if something can request chemical details.
    /// </summary>
    /// <param name="parameter">
    /// The parameter.
    /// </param>
    /// <returns>
    /// </returns>
    private bool CanExecuteChemicalDetailsRequested(object parameter)
    {
        LineViewControl view = this.ViewModel.ActiveModel as LineViewControl;
        // Enabled only with at least one focused point. The kind of active view is not checked
        // here.
        return view != null && view.GetFocusedPoints().Any();
    }

    /// <summary>
    /// Executes the build model functionality.
    /// </summary>
    /// <param name="parameter">
    /// The parameter.
    /// </param>
    private async void ExecuteBuildModel(object parameter)
    {
        await this.Contract.BuildModel();
    }

    /// <summary>
    /// Determines if something can execute the build model functionality.
    /// </summary>
    /// <returns>
    /// </returns>
    private bool CanExecuteBuildModel()
    {
        // While the list runs a task, no build is offered.
        if (this.ViewModel.ChemicalList.IsTaskRunning)
        {
            return false;
        }

        // The cast runs only when the approach is QsarSetModel, because && stops at the first
        // false. Building needs the original equation in use, and restoring (below) needs it not
        // in use, so for one state at most one of the two commands is enabled.
        return this.ViewModel.ChemicalList.StateEntryOption.PredictionOptions.approach == ToolboxPredictionApproach.QsarSetModel
               && (this.ViewModel.ChemicalList.StateInformation.PredictionOptions.approachOptions as GFExternalQsarOptions).UseOriginalEquation;
    }

    /// <summary>
    /// Executes the restore model functionality.
    /// </summary>
    /// <param name="parameter">
    /// The parameter.
    /// </param>
    private async void ExecuteRestoreModel(object parameter)
    {
        await this.Contract.RestoreModel();
    }

    /// <summary>
    /// Determines if something can execute the restore model functionality.
    /// </summary>
    /// <returns>
    /// </returns>
    private bool CanExecuteRestoreModel()
    {
        // While the list runs a task, no restore is offered.
        if (this.ViewModel.ChemicalList.IsTaskRunning)
        {
            return false;
        }

        // This is the opposite of the build check. It reads the same approach and options objects,
        // so the two checks never both pass.
        return this.ViewModel.ChemicalList.StateEntryOption.PredictionOptions.approach == ToolboxPredictionApproach.QsarSetModel
               && false == (this.ViewModel.ChemicalList.StateInformation.PredictionOptions.approachOptions as GFExternalQsarOptions).UseOriginalEquation;
    }

    /// <summary>
    /// Executes the copy picture execute
    /// </summary>
    /// <param name="parameter"></param>
    private void ExecuteCopyPicture(object parameter)
    {
        // The picture goes out as PNG through the view model's export handler.
        this.ViewModel.ExportRequested(this, new ExportTypeEventArgs(OxyPlot.OxyExportType.PNG));
    }

    /// <summary>
    /// Determines whether something can request a picture copy.
    /// </summary>
    /// <param name="parameter">
    /// The parameter.
    /// </param>
    /// <returns>
    /// </returns>
    private bool CanCopyExecute(object parameter)
    {
        return this.ViewModel.ActiveModel != null;
    }

    /// <summary>
    /// Determines if something can execute the mark points functionality.
    /// </summary>
    /// <param name="parameter">
    /// The parameter.
    /// </param>
    /// <returns>
    /// </returns>
    private bool EnableMarkPointsOption(object parameter)
    {
        return this.ViewModel.ActiveModel is LineViewControl;
    }

    /// <summary>
    /// Executes the clear all marks functionality.
    /// </summary>
    /// <param name="parameter">
    /// The parameter.
    /// </param>
    private void ExecuteClearMarkedPoints(object parameter)
    {
        this.ViewModel.ClearAllMarks();
    }

    /// <summary>
    /// Determines if something can execute clear all marks.
    /// </summary>
    /// <param name="parameter">
    /// The parameter.
    /// </param>
    /// <returns>
    /// </returns>
    private bool CanClearMarkedPoints(object parameter)
    {
        return this.ViewModel.ActiveModel is LineViewControl;
    }

    /// <summary>
    /// Executes the mark nodes in profile functionality for the selected chemical.
    /// </summary>
    /// <param name="parameter">
    /// The parameter.
    /// </param>
    private void ExecuteMarkNodesInProfile(object parameter)
    {
        // This assumes DataMatrix and its selected cell are set, as EnableMarkNodesInProfile
        // checks before the command runs.
        Contract.MarkNodesFromChemical(DataMatrix.SelectedCell.Chemical.Id);
    }

    /// <summary>
    /// Determines if something can execute mark nodes in profile.
    /// </summary>
    /// <param name="parameter">
    /// The parameter.
    /// </param>
    /// <returns>
    /// </returns>
    private bool EnableMarkNodesInProfile(object parameter)
    {
        return this.DataMatrix != null && this.DataMatrix.SelectedCell != null;
    }
}
