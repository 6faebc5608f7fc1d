/*
 * Builds the option tree shown for each gap-filling approach and creates the command nodes behind
 * several of its entries. A fixed set of root OptionNode properties is shared by every Get…Nodes
 * method. Each call first strips the children of the roots it uses, then attaches that approach's
 * children and returns the roots in display order. Because the roots are shared, the latest call
 * decides what every earlier holder of those roots sees. Most node commands act on ViewModel and
 * are enabled only while it exists and is not busy. The two descriptor dialogs read from, and
 * write back to, the first state of the given state list.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Xml.Linq;
using RENDALOR.Controls.UoM.Selection;
using Lamar;
using RENDALOR.Localization;
using RENDALOR.UI.WPF.Controls.Configuration.DescriptorsEditor;
using RENDALOR.UI.WPF.Dialogs.Documents;
using RENDALOR.UI.WPF.Tools;
using RENDALOR.UI.WPF.Tools.Commands;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Win32;
using Prism.Ioc;
using Toolbox.Client.Declarations;
using Toolbox.Client.Declarations.GapFilling;
using Toolbox.Declarations;
using Toolbox.Shared;
using Toolbox.UI.WP.GapFilling.Common;
using Toolbox.UI.WPF.Controls.GapFilling.GraphDrawing.Models;
using Toolbox.UI.WPF.Controls.GapFilling.GraphDrawing.ViewModels;
using Toolbox.UI.WPF.Controls.GapFilling.Properties;

namespace Toolbox.UI.WPF.Controls.GapFilling.ViewModels.Options
{
    public partial class OptionsModulesLoader : INotifyPropertyChanged, IOptionNodeContainer
    {
        /// <summary>
        /// Session view model that the node commands call into and whose IsBusy and ActiveModel
        /// decide whether they can run; while it is null, the commands guarded by IsBusy stay
        /// disabled.
        /// </summary>
        public GapFillingSessionControlViewModel? ViewModel { get; set; }

        public OptionNode DetailsOfFocusedPoints { get; set; }

        public OptionNode LevelOfSignificance { get; set; }

        public OptionNode DataUsage { get; set; }

        public OptionNode ReadAcross { get; set; }

        public OptionNode TrendAnalysis { get; set; }

        public OptionNode GapFillingApproach { get; set; }

        public OptionNode SelectFilterData { get; set; }

        public OptionNode MarkChemicalsByDescr { get; set; }

        public OptionNode FilterPointsByTestConditions { get; set; }

        public OptionNode MarkFocusedChemical { get; set; }

        public OptionNode MarkFocusedPoints { get; set; }

        public OptionNode DescriptorsData { get; set; }

        /// <summary>
        /// Rebuilds the tree for trend analysis and returns eight roots in this order: filter,
        /// approach, descriptors, QSAR model, calculation, visual, information, miscellaneous. The
        /// approach root offers ReadAcross, and the calculation root includes PredictionApproach
        /// and LevelOfSignificance.
        /// </summary>
        public IEnumerable<OptionNode> GetTrendNodes()
        {
            var nodes                              = new List<OptionNode>();
            new[]
            {
                SelectFilterData, GapFillingApproach, DescriptorsData, ModelQSAR, CalculationOptions, VisualOptions,
                Information, Miscellaneous
            }.ToList().ForEach(root =>
            {
                // Iterating over a ToList snapshot lets children be removed from root inside the
                // loop. A child with no children is removed directly, while one with children is
                // removed inside the per-grandchild callback. Clearing first keeps the AddRange
                // calls below from appending the same nodes a second time.
                foreach (var childNode in root.Children.ToList())
                    if (childNode.Children.Any())
                        childNode.Children.Foreach(child => root.Children.Remove(childNode));
                    else
                        root.Children.Remove(childNode);
            });
            // Unlike the independent and read-across layouts, this one includes MarkOutliers among
            // the marking and filtering entries.
            SelectFilterData.Children.AddRange(new[]
            {
                Subcategorize, MarkChemicalsByWS, MarkChemicalsByDescr, MarkOutliers,
                FilterPointsByTestConditions, MarkFocusedChemical, MarkFocusedPoints, RemoveMarkedPoints,
                ClearExistingMarks
            });
            // For trend analysis, the approach root holds only the ReadAcross entry;
            // GetReadAcrossNodes puts TrendAnalysis there instead.
            GapFillingApproach.Children.AddRange(new[] { ReadAcross });
            DescriptorsData.Children.AddRange(new[] { ChangeDescriptorUnits, EditDescriptorOptions, SelectEndpointTreeDescriptor, CreateBinsOptionNode });
            CalculationOptions.Children.AddRange(new[]
            {
                DataUsage, PredictionApproach, UseTargetDataForPrediction,
                DontUseTargetDataForPrediction, LevelOfSignificance
            });
            ModelQSAR.Children.AddRange(new[]
                                            { ShowDomain, SaveModel, SaveDomainAsCategory, CalculateQ2 });
            VisualOptions.Children.AddRange(new[]
            {
                SetUnitsInFigure, ShowAxisRanges, ShowConfidenceIntervals,
                ShowIntercorrelationsView, RedrawPlotNode
            });
            Information.Children.AddRange(new[]
                                                { DetailsOfFocusedChemical, DetailsOfTarget, DetailsOfFocusedPoints, DifferencesToTarget, SelectionInRegion, TriggerLegend });
            Miscellaneous.Children.AddRange(new[] { CopyPicture });
            // Roots are added one by one so the returned order matches the layout that
            // GetReadAcrossNodes produces by insertion.
            nodes.Add(SelectFilterData);
            nodes.Add(GapFillingApproach);
            nodes.Add(DescriptorsData);
            nodes.Add(ModelQSAR);
            nodes.Add(CalculationOptions);
            nodes.Add(VisualOptions);
            nodes.Add(Information);
            nodes.Add(Miscellaneous);
            return nodes;
        }

        /// <summary>
        /// Rebuilds the tree for the QSAR approach. It has no gap-filling approach root and returns
        /// the same seven-element array that it cleared and refilled. Compared with the trend
        /// layout, it adds BuildModel and the original/recalculated equation choices, and it leaves
        /// out PredictionApproach, the endpoint-tree and bin descriptor entries, and
        /// RedrawPlotNode.
        /// </summary>
        public IEnumerable<OptionNode> GetQSARNodes()
        {
            var nodes = new[] { SelectFilterData, DescriptorsData, ModelQSAR, CalculationOptions, VisualOptions, Information, Miscellaneous };
            nodes.ToList().ForEach(root =>
            {
                foreach (var childNode in root.Children.ToList())
                    if (childNode.Children.Any())
                        childNode.Children.Foreach(child => root.Children.Remove(childNode));
                    else
                        root.Children.Remove(childNode);
            });
            SelectFilterData.Children.AddRange(new[]
            {
                Subcategorize, MarkChemicalsByWS, MarkChemicalsByDescr, MarkOutliers,
                FilterPointsByTestConditions, MarkFocusedChemical, MarkFocusedPoints, RemoveMarkedPoints,
                ClearExistingMarks
            });
            DescriptorsData.Children.AddRange(new[] { ChangeDescriptorUnits, EditDescriptorOptions });
            CalculationOptions.Children.AddRange(new[]
            {
                DataUsage, UseTargetDataForPrediction, DontUseTargetDataForPrediction, UseOriginalEquation,
                UseRecalcEquation, LevelOfSignificance
            });
            ModelQSAR.Children.AddRange(new[]
                                            { ShowDomain, BuildModel, SaveModel, SaveDomainAsCategory, CalculateQ2 });
            VisualOptions.Children.AddRange(new[]
            {
                SetUnitsInFigure, ShowAxisRanges, ShowConfidenceIntervals,
                ShowIntercorrelationsView
            });
            Information.Children.AddRange(new[]
                                                { DetailsOfFocusedChemical, DetailsOfTarget, DetailsOfFocusedPoints, DifferencesToTarget, SelectionInRegion, TriggerLegend });
            Miscellaneous.Children.AddRange(new[] { CopyPicture });

            return nodes;
        }

        /// <summary>
        /// Both mode-of-action variants share one layout, so a change in
        /// GetIndependentOptionTreeNodes affects both.
        /// </summary>
        public IEnumerable<OptionNode> GetIndependentMOANodes()
        {
            return GetIndependentOptionTreeNodes();
        }

        public IEnumerable<OptionNode> GetSimilarMOANodes()
        {
            return GetIndependentOptionTreeNodes();
        }

        /// <summary>
        /// Starts from the six-root independent layout and inserts the approach and QSAR roots.
        /// Trace: [filter, descriptors, calc, visual, info, misc] becomes [filter, approach,
        /// descriptors, calc, …] after the insert at 1, then [filter, approach, descriptors, model,
        /// calc, …] after the insert at 3. That matches the trend order.
        /// </summary>
        public IEnumerable<OptionNode> GetReadAcrossNodes()
        {
            var nodes = GetIndependentOptionStructureCopy().ToList();
            // These two roots are not cleared by the helper, so Clear is needed here to drop
            // children left by an earlier layout.
            GapFillingApproach.Children.Clear();
            GapFillingApproach.Children.AddRange(new[] { TrendAnalysis });
            nodes.Insert(1, GapFillingApproach);
            ModelQSAR.Children.Clear();
            // The model root here omits CalculateQ2, which the trend and QSAR layouts offer.
            ModelQSAR.Children.AddRange(new[] { ShowDomain, SaveModel, SaveDomainAsCategory });
            nodes.Insert(3, ModelQSAR);
            return nodes;
        }

        /// <summary>
        /// Same six roots as GetIndependentOptionTreeNodes, but the calculation root also gets
        /// LevelOfSignificance. The list holds the shared root instances, so the caller's inserts
        /// and later rebuilds work on the same objects.
        /// </summary>
        private IEnumerable<OptionNode> GetIndependentOptionStructureCopy()
        {
            var nodes                              = new List<OptionNode>();
            new[] { SelectFilterData, DescriptorsData, CalculationOptions, VisualOptions, Information, Miscellaneous }
                .ToList().ForEach(root =>
                {
                    foreach (var childNode in root.Children.ToList())
                        if (childNode.Children.Any())
                        {
                            childNode.Children.Foreach(child => root.Children.Remove(childNode));
                        }
                        else
                            root.Children.Remove(childNode);
                });
            SelectFilterData.Children.AddRange(new[]
            {
                Subcategorize, MarkChemicalsByWS, MarkChemicalsByDescr,
                FilterPointsByTestConditions, MarkFocusedChemical, MarkFocusedPoints, RemoveMarkedPoints,
                ClearExistingMarks
            });
            DescriptorsData.Children.AddRange(new[] { ChangeDescriptorUnits, EditDescriptorOptions, SelectEndpointTreeDescriptor, CreateBinsOptionNode });
            CalculationOptions.Children.AddRange(new[]
            {
                DataUsage, PredictionApproach, UseTargetDataForPrediction,
                DontUseTargetDataForPrediction, LevelOfSignificance
            });
            VisualOptions.Children.AddRange(new[]
            {
                SetUnitsInFigure, ShowAxisRanges, ShowConfidenceIntervals,
                ShowIntercorrelationsView, RedrawPlotNode
            });
            Information.Children.AddRange(new[]
            {
                DetailsOfFocusedChemical, DetailsOfTarget, DetailsOfFocusedPoints, DifferencesToTarget, SelectionInRegion, TriggerLegend
            });
            Miscellaneous.Children.AddRange(new[] { CopyPicture });

            nodes.AddRange(new[] { SelectFilterData, DescriptorsData, CalculationOptions, VisualOptions, Information, Miscellaneous });
            return nodes;
        }

        /// <summary>
        /// Layout for the mode-of-action approaches. It has no approach or model root, and it omits
        /// MarkOutliers and LevelOfSignificance.
        /// </summary>
        private IEnumerable<OptionNode> GetIndependentOptionTreeNodes()
        {
            var nodes                              = new List<OptionNode>();
            new[] { SelectFilterData, DescriptorsData, CalculationOptions, VisualOptions, Information, Miscellaneous }
                .ToList().ForEach(root =>
                {
                    foreach (var childNode in root.Children.ToList())
                        if (childNode.Children.Any())
                        {
                            childNode.Children.Foreach(child => root.Children.Remove(childNode));
                        }
                        else
                            root.Children.Remove(childNode);
                });
            SelectFilterData.Children.AddRange(new[]
            {
                Subcategorize, MarkChemicalsByWS, MarkChemicalsByDescr,
                FilterPointsByTestConditions, MarkFocusedChemical, MarkFocusedPoints, RemoveMarkedPoints,
                ClearExistingMarks
            });
            DescriptorsData.Children.AddRange(new[] { ChangeDescriptorUnits, EditDescriptorOptions, SelectEndpointTreeDescriptor, CreateBinsOptionNode });
            CalculationOptions.Children.AddRange(new[]
            {
                DataUsage, PredictionApproach, UseTargetDataForPrediction,
                DontUseTargetDataForPrediction
            });
            VisualOptions.Children.AddRange(new[]
            {
                SetUnitsInFigure, ShowAxisRanges, ShowConfidenceIntervals,
                ShowIntercorrelationsView, RedrawPlotNode
            });
            Information.Children.AddRange(new[]
            {
                DetailsOfFocusedChemical, DetailsOfTarget, DetailsOfFocusedPoints, DifferencesToTarget, SelectionInRegion, TriggerLegend
            });
            Miscellaneous.Children.AddRange(new[] { CopyPicture });

            nodes.AddRange(new[] { SelectFilterData, DescriptorsData, CalculationOptions, VisualOptions, Information, Miscellaneous });
            return nodes;
        }

        /// <summary>
        /// Opens the unit dialog for the descriptors of the first state and, on confirmation,
        /// converts every descriptor to its chosen unit. First() throws InvalidOperationException
        /// when there are no states, no descriptors or no quantity nodes.
        /// </summary>
        private async Task ChangeDescriptorUnitsAsync(IGapFillingStateList stateList)
        {
            var firstDescriptor            = stateList.AllStates.First().Descriptors.DescriptorMetaDataImplementations.First();
            var options      = stateList.AllStates.First().Descriptors.DescriptorMetaDataImplementations;
            // The controller's selection logic comes from the container, and its tree is parsed
            // from the first descriptor's quantity XML only.
            var unitSelection = new UoMSelectionItemsController(Container
                .GetInstance<ISelectionController<Quantity>>());
            unitSelection.RootXmlResource = XDocument.Parse(options.Select(d => d.QuantitySelectionNode).ToArray().First());
            var compoundIdLabel            = stateList.AllStates.First().Structures?.CompoundIDLabel;
            var chemicalIdentifiers = new List<CompoundIdentity>();
            // A missing Structures object or identifier list yields an empty identifier array, so
            // the dialog still opens without compound IDs.
            chemicalIdentifiers.AddRange(stateList.AllStates.First().Structures?.ChemicalIdentifiers ?? Enumerable.Empty<CompoundIdentity>());
            // Each descriptor's display name is its NAME value at index 0. The first row of user
            // descriptor statistics is copied into a new list, so the dialog gets its own list
            // rather than the statistics collection itself.
            var unitDialog = new UnitSelectionDialog(new[] { unitSelection }, compoundIdLabel, options.Select(m => m.GetStringValue(0, PredefinedXmlNodes.NAME)).ToArray(), firstDescriptor, chemicalIdentifiers.ToArray(), new List<double>(stateList.UserStatistics.Descriptors[0]))
            {
                WindowStartupLocation = WindowStartupLocation.CenterOwner, Owner = Application.Current.MainWindow,
                Title = Lang.SelectUnitForXTitle.ReplaceX(XDescriptorName),
            };

            // ShowDialog returns null or false when the dialog is cancelled, and then nothing
            // changes.
            if (unitDialog.ShowDialog() != true) return;
            // Every descriptor's quantity XML is paired with the unit kind selected for that
            // descriptor's QUANTITYTYPE value. All descriptors are transformed together, and the
            // result replaces the first state's descriptors.
            stateList.AllStates.First().Descriptors.RewriteDescriptors(stateList.AllStates.First().Descriptors.DescriptorHandlingService.TransformAllDescriptors(stateList.AllStates.First().Descriptors,  options.Select(d => (XDocument.Parse(d.QuantitySelectionNode),
                new[] {unitSelection.SelectedItem.SelectedUnitKinds[d.XmlNode.GetChildNode(PredefinedXmlNodes.QUANTITYTYPE).Value]})).ToList()));
            // After the rewrite, each (item, newValue) index change the dialog recorded is passed
            // on to the state list, one call per change.
            new List<(int item, int newValue)>(unitDialog.UnitIndexChanges).ForEach(change => stateList.UnitSelectionChanged(change.item, change.newValue));
        }

        /// <summary>
        /// Lets the user edit the first state's descriptor XML configuration. On confirmation, it
        /// sends one update per edited node, marked as coming from the user.
        /// </summary>
        private async Task EditDescriptorOptionsAsync(IGapFillingStateList stateList)
        {
            var descriptors            = stateList.AllStates.First().Descriptors.DescriptorMetaDataImplementations;
            var editor = new DescriptorOptionsEditor();
            editor.RootXmlResource = descriptors.Select(a => a.XmlNode).ToArray();
            var dialog = new ConfigurationDialog
            {
                DataContext = editor,
                WindowStartupLocation = WindowStartupLocation.CenterOwner,
                Owner = Application.Current.MainWindow,
                Title = Lang.SelectUnitForXTitle.ReplaceX(XDescriptorName),
            };
            if (dialog.ShowDialog() != true) return;
            // The Select is deferred, so the messages are built only when
            // ApplyDescriptorConfigChanges enumerates them.
            stateList.AllStates.First().ApplyDescriptorConfigChanges( editor.RootXmlResource.Select(node =>
                new UpdateDescriptorConfigurationNodeMessageArgs
                {
                    NewValue = node,
                    Origin = ChangeOrigin.User
                }));
        }

        /// <summary>
        /// Creates the mark-focused-points node and the invert-marked-points node. Their commands
        /// stay disabled until their checks pass: focused points must exist, or a line model must
        /// be active.
        /// </summary>
        private void InitMarkFocusedPoints()
        {
            MarkFocusedPoints = new OptionNode(new DynamicString("MarkFocusedPointsLabel", Lang.ResourceManager),
                "MarkFocusedPoints.Description")
            {
                HelpTopic = "D54216_Mark_Focused_Points.html",
                CommandAction = new ParameterCommand(o =>
                                                           MarkFocusedPoints_Clicked(o),
                    o => FocusedPointsMarkingEnabled())
            };
            InvertMarkedPoints = new OptionNode(new DynamicString("InvertMarkedPointsLabel", Lang.ResourceManager),
                "InvertMarkedPoints.Description")
            {
                CommandAction = new ParameterCommand(o => InvertMarkedPoints_Clicked(o),
                    o => LineModelIsActive(o))
            };
        }

        /// <summary>
        /// Returns true only when the active model is a LineViewControl with at least one focused
        /// point. Any other model type, or a line view with no focus, gives false.
        /// </summary>
        private bool FocusedPointsMarkingEnabled()
        {
            if (ViewModel.ActiveModel is LineViewControl l && l.GetFocusedPoints().Any())
                return true;
            return false;
        }

        /// <summary>
        /// Creates the region-selection node, which can be activated and enables region selection
        /// on the view model.
        /// </summary>
        private void InitSelectionInRegion()
        {
            SelectionInRegion = new OptionNode(new DynamicString("EnableRegionSelectionLabel", Lang.ResourceManager),
                "EnableRegionSelection.Description")
                                {
                                    HelpTopic = "D54275_Region_Selection_Tool.html", 
                                    CommandAction = new ParameterCommand(o =>
                            {
                                // The can-execute lambda below yields true only for a non-null,
                                // non-busy ViewModel. If ViewModel is null, !null is null, and
                                // null == true is false.
                                ViewModel?.ExecuteEnableRegionSelectionCommand();
                            } , () =>  (!ViewModel?.IsBusy) == true)
                                    , CanBeActivated = true
                                };
        }

        /// <summary>
        /// Legend node with an empty description. It follows the same not-busy rule as region
        /// selection and can be activated.
        /// </summary>
        private void InitTriggerLegend()
        {
            TriggerLegend = new OptionNode(new DynamicString("ShowLegendLabel", Lang.ResourceManager), "")
                            {
                                HelpTopic = "D54276_Legend_Tool.html", 
                                CommandAction = new ParameterCommand(o => ViewModel?.ExecuteShowDiagramLegendCommand(),
                        () => (!ViewModel?.IsBusy) == true)
                                ,CanBeActivated = true
                            };
        }

        /// <summary>
        /// Confidence-range node. It has no description text, can be activated, and is enabled only
        /// while ViewModel exists and is not busy.
        /// </summary>
        private void InitShowConfidenceIntervals()
        {
            ShowConfidenceIntervals = new OptionNode(new DynamicString("ShowConfidenceRangeLabel", Lang.ResourceManager),
                "")
                                          {
                                              HelpTopic = "D54263Confidence_Range_Tool.html", 
                                              CommandAction = new ParameterCommand(o => ViewModel?.ExecuteShowConfidenceRangeCommand(), () => (!ViewModel?.IsBusy) == true)
                                              ,CanBeActivated = true
                                          };
        }

        /// <summary>
        /// Axis-range node. Its label key doubles as its description key, and it is enabled only
        /// while ViewModel exists and is not busy.
        /// </summary>
        private void InitShowAxisRanges()
        {
            ShowAxisRanges = new OptionNode(new DynamicString("ShowAxisRangesLabel", Lang.ResourceManager),
                "ShowAxisRangesLabel")
                                 {
                                     HelpTopic = "D54262_Axis_Range_Tool.html", CommandAction = new ParameterCommand(o => ViewModel.ExecuteShowAxisRangesCommand(),
                             () => (!ViewModel?.IsBusy) == true)
                                     , CanBeActivated = true
                                 };
        }

        /// <summary>
        /// Intercorrelation node. Its can-execute uses the parameter overload but ignores the
        /// argument, and CanBeActivated is left at its default.
        /// </summary>
        private void InitShowIntercorrelationsView()
        {
            ShowIntercorrelationsView = new OptionNode(
                new DynamicString("ShowItercorrelationsLabel", Lang.ResourceManager), "ShowItercorrelations.Description")
                                            {
                                                HelpTopic = "D54264_Intercorrelation_Tool1.html",
                                                CommandAction = new ParameterCommand(o => ViewModel.ExecuteShowIntercorrelationsCommand(),
                                        _ => (!ViewModel?.IsBusy) == true)
                                            };
        }


        /// <summary>
        /// Redraw node with an empty help topic. Like the intercorrelation node, it does not set
        /// CanBeActivated.
        /// </summary>
        private void InitRedrawPlotNode()
        {
            RedrawPlotNode = new OptionNode(new DynamicString("RedrawPlotLabel", Lang.ResourceManager),
                "RedrawPlotLabel")
                                 {
                                     HelpTopic     = "",
                                     CommandAction = new ParameterCommand(o => ViewModel.ExecuteRedrawPlotCommand(), () => (!ViewModel?.IsBusy) == true)
                                 };
        }
    }
}
