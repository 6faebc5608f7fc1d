/*
 * Builds the gap-filling options menu and the bin-creation flow behind it. Initialize stores the
 * contract, subscribes to the view model's PropertyChanged and creates each OptionNode with a
 * localized label, a description key, a help page and a ParameterCommand. Each command points at a
 * request method and, for most nodes, an enablement method of this class.
 * ViewModel_PropertyChanged later walks every OptionNode property and refreshes it, so those
 * enablement checks are re-run when the running task or active view changes. CreateBins asks the
 * user for a bin table and possibly an aggregation type, builds or clones a state through
 * Contract.DataExchange and CreateBoxPlotStateAsync, and hands the result and bin values to
 * ViewModel.ChangeStateAsync.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using RENDALOR.Localization;
using RENDALOR.Toolbox.CS.Declarations;
using RENDALOR.Toolbox.CS.Declarations.GapFilling.EntryOptions;
using RENDALOR.Toolbox.CS.Declarations.GapFilling.Options;
using RENDALOR.Toolbox.CS.Declarations.GapFilling.Outcome;
using RENDALOR.UoM.Interfaces;
using RENDALOR.UI.WPF.Tools.Commands;
using Toolbox.Client.Declarations;
using Toolbox.Client.Declarations.GapFilling;
using Toolbox.General.Data;
using Toolbox.UI.WP.GapFilling.Common;
using Toolbox.UI.WPF.Controls.GapFilling.GraphDrawing.Models;
using Toolbox.UI.WPF.Controls.GapFilling.GraphDrawing.ViewModels;
using Toolbox.UI.WPF.Controls.GapFilling.Properties;

namespace Toolbox.UI.WPF.Controls.GapFilling.ViewModels.Options
{
    /// <summary>
    /// Defines the <see cref="OptionsModulesLoader" />
    /// </summary>
    public partial class OptionsModulesLoader : INotifyPropertyChanged, IOptionNodeContainer
    {
        /// <summary>
        /// The Initialize
        /// </summary>
        /// <param name="worker">The worker<see cref="IExternalFillingContract"/></param>
        public void Initialize(IExternalFillingContract worker)
        {
            // Set before any node is built, because methods reached through these commands read
            // Contract; CreateBins, for one, calls Contract.DataExchange and Contract.CmdData.
            Contract = worker;

            // ViewModel_PropertyChanged refreshes the option nodes. It is attached before the
            // nodes exist, but the handler tolerates that, since OfType<OptionNode> drops
            // properties whose value is still null.
            ViewModel.PropertyChanged += ViewModel_PropertyChanged;

            // Every node follows one pattern: a DynamicString label resolved from
            // Lang.ResourceManager, a description resource key (empty here), a help page name and
            // a ParameterCommand. Nodes built with a single delegate, like this one, get no
            // enablement check.
            CalculationOptions = new OptionNode(new DynamicString("CalculationOptionsLabel", Lang.ResourceManager), "")
            {
                HelpTopic = "D5425_Calculation_Options.html",
                CommandAction = new ParameterCommand(p => EditCalculationOptionsRequest())
            };

            // The second delegate, DescriptorsDataOptionEnabled, is handed to the command as its
            // enablement check, alongside the request action.
            DescriptorsData = new OptionNode(new DynamicString("DescriptorsDataLabel", Lang.ResourceManager), "")
            {
                HelpTopic = "D5423_Descriptorsdata.html",
                CommandAction = new ParameterCommand(p => DescriptorsDataRequest(), () => DescriptorsDataOptionEnabled())
            };


            SelectFilterData = new OptionNode(new DynamicString("SelectFilterDataLabel", Lang.ResourceManager), "")
            {
                HelpTopic = "D5421_Select_Filter_Data.html",
                CommandAction = new ParameterCommand(p => FilterDataRequest(), () => FilterDataOptionEnabled()),
            };

            Miscellaneous = new OptionNode(new DynamicString("Miscellaneous", Lang.ResourceManager), "")
            {
                HelpTopic = "D5428_Miscellaneous.html",
                CommandAction = new ParameterCommand(p => MiscellaneousRequest()),
            };

            ModelQSAR = new OptionNode(new DynamicString("ModelQSARLabel", Lang.ResourceManager), "")
            {
                HelpTopic = "D5424_ModelQSAR.html",
                CommandAction = new ParameterCommand(p => ModelQSARRequest(), () => ModelQSAROptionEnabled()),
            };

            VisualOptions = new OptionNode(new DynamicString("VisualOptionsLabel", Lang.ResourceManager), "")
            {
                HelpTopic = "D5426_Visual_Options.html",
                CommandAction = new ParameterCommand(p => VisualOptionsRequest())
            };

            Information = new OptionNode(new DynamicString("InformationLabel", Lang.ResourceManager), "")
            {
                HelpTopic = "D5427_Information.html",
                CommandAction = new ParameterCommand(p => InformationRequest())
            };

            GapFillingApproach = new OptionNode(new DynamicString("GapFillingApproachLabel", Lang.ResourceManager), "")
            {
                HelpTopic = "D5422_Gap_Filling_Approaches.html",
                CommandAction = new ParameterCommand(p => GapFillingApproachRequest(), () => GapFillingApproachEnabled())
            };

            // Enablement delegates appear in two shapes, parameterless and taking the command
            // parameter p. Both shapes are used across the nodes, and none of them reads the
            // parameter.
            DetailsOfFocusedPoints = new OptionNode(new DynamicString("DetailsOfFocusedDataPoints", Lang.ResourceManager), "")
            {
                HelpTopic = "D54273_Details_Of_Focused_Points.html",
                CommandAction = new ParameterCommand(p => DetailsOfFocusedPointsRequest(), p => DetailsOfFocusedPointsEnabled())
            };

            // UseRecalcEquation and UseOriginalEquation form a pair: one activates and the other
            // deactivates the recalculated equation. Each is gated by its own check defined below,
            // RecalcEquationEnabled and DeactivateRecalcEquationEnabled. Neither sets a help
            // topic.
            UseRecalcEquation = new OptionNode(new DynamicString("UseRecalcEquation.Label", Lang.ResourceManager), "UseRecalcEquation.Description")
            {
                CommandAction = new ParameterCommand(p => ActivateRecalcEquationRequestAsync(), () => RecalcEquationEnabled())
            };

            UseOriginalEquation = new OptionNode(new DynamicString("UseOriginalEquation.Label", Lang.ResourceManager), "UseOriginalEquation.Description")
            {
                CommandAction = new ParameterCommand(p => DeactivateRecalcEquationRequestAsync(), () => DeactivateRecalcEquationEnabled())
            };

            // Shares the Miscellaneous help page rather than having its own.
            CopyPicture = new OptionNode(new DynamicString("SavePicture", Lang.ResourceManager), "")
            {
                HelpTopic = "D5428_Miscellaneous.html",
                CommandAction = new ParameterCommand(p => CopyPictureInClientAsync(), p => CopyPictureOptionEnabled()),
            };

            // The help page name here contains an encoded space, "%20", passed as written.
            MarkChemicalsByDescr = new OptionNode(new DynamicString("MarkChemicalsByDescrLabel", Lang.ResourceManager), "MarkChemicalsByDescr.Description")
            {
                HelpTopic = "D54213%20Mark_Chemicals_By_Descriptor_Values.html",
                CommandAction = new ParameterCommand(p => MarkChemicalsByDescrRequest(), p => MarkChemicalsByDescrEnabled())
            };

            FilterPointsByTestConditions = new OptionNode(new DynamicString("FilterPointsByTestConditionsLabel", Lang.ResourceManager), "FilterPointsByTestConditionsLabel.Description")
            {
                HelpTopic = "D54214_Filter_Point_By_Test_Condition.html",
                CommandAction = new ParameterCommand(p => FilterPointsRequest())
            };

            ClearExistingMarks = new OptionNode(new DynamicString("ClearExistingMarks", Lang.ResourceManager), "ClearExistingMarks.Description")
            {
                HelpTopic = "D54218_Clear_Existing_Marks.html",
                CommandAction = new ParameterCommand(p => ClearExistingMarksRequestAsync(), p => ClearExistingMarksEnabled())
            };

            MarkFocusedChemical = new OptionNode(new DynamicString("MarkFocusedChemicalLabel", Lang.ResourceManager), "MarkFocusedChemical.Description")
            {
                HelpTopic = "D54215_Mark_Focused_Chemical.html",
                CommandAction = new ParameterCommand(p => MarkFocusedChemicalRequest(), p => MarkFocusedChemicalEnabled())
            };

            // Builds the axis-range node(s) in a separate helper. It runs at this point among the
            // node assignments, so it is called once per Initialize like the rest.
            InitShowAxisRanges();

            ChangeDescriptorUnits = new OptionNode(new DynamicString("ChangeDescriptorUnitsLabel", Lang.ResourceManager), "ChangeDescriptorUnitsLabel.Description")
            {
                HelpTopic = "D54231_Change_Descriptor_Units.html",
                CommandAction = new ParameterCommand(p => ChangeDescriptorUnitsRequest(), () => ChangeDescriptorUnitsEnabled())
            };
            EditDescriptorOptions = new OptionNode(new DynamicString("EditDescriptorOptionsLabel", Lang.ResourceManager), "EditDescriptorOptionsLabel.Description")
            {
                HelpTopic = "D54232_Edit_Descriptor_Options.html",
                CommandAction = new ParameterCommand(p => OpenDescriptorSettingsRequest())
            };
            // Bin creation is gated by CreateBinsRequestEnabled. The detailed work of asking for
            // bins and building the new state is in CreateBins below.
            CreateBinsOptionNode = new OptionNode(new DynamicString("CreateBins", Lang.ResourceManager), "CreateBins.Description")
            {
                HelpTopic = "D54234_Create_Bins.html",
                CommandAction = new ParameterCommand(p => CreateBinsRequestAsync(), () => CreateBinsRequestEnabled())
            };
            SelectEndpointTreeDescriptor = new OptionNode(new DynamicString("SelectEndpointTreeDescriptor", Lang.ResourceManager), "SelectEndpointTreeDescriptor.Description")
            {
                HelpTopic = "D54233_Select_Endpoint_Tree_Descriptor.html",
                CommandAction = new ParameterCommand(p => SelectEndpointTreeDescriptorRequestAsync(), () => SelectEndpointTreeDescriptorRequestEnabled())
            };
            // BuildModel has an empty description and no help topic, unlike its neighbours
            // SaveModel and SaveDomainAsCategory.
            BuildModel = new OptionNode(new DynamicString("BuildModel.Label", Lang.ResourceManager), "")
            {
                CommandAction = new ParameterCommand(p => BuildModelRequestAsync(), () => BuildModelEnabled()),
            };
            SaveModel = new OptionNode(new DynamicString("SaveModelLabel", Lang.ResourceManager), "SaveModel.Description")
            {
                HelpTopic = "D54242_Save_Model.html",
                CommandAction = new ParameterCommand(p => SaveModelRequestAsync(), () => SaveModelEnabled()),
            };

            SaveDomainAsCategory = new OptionNode(new DynamicString("SaveDomainAsCategory", Lang.ResourceManager), "SaveDomainAsCategory.Description")
            {
                HelpTopic = "D54243_Save_Domain_As_Category.html",
                CommandAction = new ParameterCommand(p => SaveDomainAsCategoryRequestAsync(), () => SaveDomainAsCategoryEnabled()),
            };

            ShowDomain = new OptionNode(new DynamicString("ShowDomain", Lang.ResourceManager), "")
            {
                HelpTopic = "D54241_Show_Domain.html",
                CommandAction = new ParameterCommand(p => ShowDomainRequestAsync(), () => ShowDomainEnabled()),
            };

            CalculateQ2 = new OptionNode(new DynamicString("CalculateQ2", Lang.ResourceManager), "CalculateQ2.Description")
            {
                HelpTopic = "D54244_Calculate_Q2.html",
                CommandAction = new ParameterCommand(p => CalculateQ2RequestAsync(), () => CalculateQ2Enabled()),
            };

            PredictionApproach = new OptionNode(new DynamicString("PredictionApproachOptionsLabel", Lang.ResourceManager), "PredictionApproachOptions.Description")
            {
                HelpTopic = "D54252_Prediction_Approach_Options.html",
                CommandAction = new ParameterCommand(p => PredictionApproachRequest(), () => PredictionApproachEnabled()),
            };

            UseTargetDataForPrediction = new OptionNode(new DynamicString("UseTargetDataForPredictionLabel", Lang.ResourceManager), "UseTargetDataForPrediction.Description")
            {
                HelpTopic = "D54253_Use_Target_Data_For_Prediction.html",
                CommandAction = new ParameterCommand(p => UseTargetDataForPredictionRequest(), () => UseTargetDataForPredictionEnabled()),
            };

            // Both prediction-data nodes use the same help page. They are toggled by separate
            // request methods and have separate enablement checks.
            DontUseTargetDataForPrediction = new OptionNode(new DynamicString("DontUseTargetDataForPredictionLabel", Lang.ResourceManager), "DontUseTargetDataForPrediction.Description")
            {
                HelpTopic = "D54253_Use_Target_Data_For_Prediction.html",
                CommandAction = new ParameterCommand(p => DontUseTargetDataForPredictionRequest(), () => DontUseTargetDataForPredictionEnabled()),
            };



            // The command delegates are named a and b here; neither parameter is used.
            SetUnitsInFigure = new OptionNode(new DynamicString("SetUnitsInFigureTitleLabel", Lang.ResourceManager),
                                              "SetUnitsInFigureTitle.Description")
            {
                HelpTopic = "D54261_Set_Units_In_Figure_Title_Label1.html",
                CommandAction = new ParameterCommand(a => SetUnitsInFigureAsync(), b => SetUnitsInFigureEnabled())
            };

            // These helpers create the confidence-interval, legend, intercorrelations-view and
            // region-selection nodes. They are kept out of the inline list but still run inside
            // Initialize.
            InitShowConfidenceIntervals();
            InitTriggerLegend();
            InitShowIntercorrelationsView();
            InitSelectionInRegion();


            DetailsOfFocusedChemical = new OptionNode(new DynamicString("DetailsOfFocusedChemicalLabel", Lang.ResourceManager), "DetailsOfFocusedChemical.Description")
            {
                HelpTopic = "54271_Details_Of_Focused_Chemical.html",
                CommandAction = new ParameterCommand(p => DetailsOfFocusedChemicalRequest(), p => DetailsOfFocusedChemicalEnabled())
            };


            RemoveMarkedPoints = new OptionNode(new DynamicString("RemoveMarkedPointsLabel", Lang.ResourceManager), "RemoveMarkedPoints.Description")
            {
                HelpTopic = "D54217_Remove_Marked_Chemicalspoints.html",
                CommandAction = new ParameterCommand(p => RemoveMarkedPointsRequest(), p => RemoveMarkedPointsEnabled())
            };

            DifferencesToTarget = new OptionNode(new DynamicString("DifferencesToTargetLabel", Lang.ResourceManager), "DifferencesToTarget.Description")
            {
                HelpTopic = "D54272_Differences_To_Target.html",
                CommandAction = new ParameterCommand(p => DifferencesToTargetRequest(), p => DifferencesToTargetEnabled())
            };

            // Builds the mark-focused-points node(s) in a helper, between the focused-chemical
            // nodes and Subcategorize.
            InitMarkFocusedPoints();

            Subcategorize = new OptionNode(new DynamicString("SubcategorizeLabel", Lang.ResourceManager), "Subcategorize.Description")
            {
                HelpTopic = "D54211_Subcategorize.html",
                CommandAction = new ParameterCommand(p => SubcategorizeRequestAsync(), p => SubcategorizeEnabled())
            };

            MarkChemicalsByWS = new OptionNode(new DynamicString("MarkByWS", Lang.ResourceManager), "MarkByWS.Description")
            {
                HelpTopic = "D54212_Mark_Chemical_By_WS.html",
                CommandAction = new ParameterCommand(p => MarkChemicalsByWSRequestAsync(), p => MarkChemicalsByWSEnabled())
            };
            MarkOutliers = new OptionNode(new DynamicString("MarkOutliersLabel", Lang.ResourceManager), "MarkOutliers.Description")
            {
                HelpTopic = "D54219.html",
                CommandAction = new ParameterCommand(p => MarkOutliersRequest(), p => MarkOutliersEnabled())
            };

            // TrendAnalysis and ReadAcross both reuse the GapFillingApproach help page and have no
            // enablement delegate.
            TrendAnalysis = new OptionNode(new DynamicString("TrendAnalysisLabel", Lang.ResourceManager), "TrendAnalysis.Description")
            {
                HelpTopic = "D5422_Gap_Filling_Approaches.html",
                CommandAction = new ParameterCommand(p => TrendAnalysisRequest())
            };
            ReadAcross = new OptionNode(new DynamicString("ReadAcrossLabel", Lang.ResourceManager), "ReadAcross.Description")
            {
                HelpTopic = "D5422_Gap_Filling_Approaches.html",
                CommandAction = new ParameterCommand(p => ReadAcrossRequest())
            };
            LevelOfSignificance = new OptionNode(new DynamicString("LevelOfSignificance", Lang.ResourceManager), "LevelOfSignificance.Description")
            {
                HelpTopic = "D54254_Set_Level_Of_Significance.html",
                CommandAction = new ParameterCommand(p => LevelOfSignificanceRequest(), p => LevelOfSignificanceEnabled())
            };
            DataUsage = new OptionNode(new DynamicString("DataUsageLabel", Lang.ResourceManager), "DataUsage.Description")
            {
                HelpTopic = "Data_Usage_Options.html",
                CommandAction = new ParameterCommand(p => DataUsageOptionRequest())
            };

            DetailsOfTarget = new OptionNode(new DynamicString("DetailsOfTargetChemicalLabel", Lang.ResourceManager), "DetailsOfTargetChemical.Description")
            {
                HelpTopic = "54272_Details_Of_Target_Chemical.html",
                CommandAction = new ParameterCommand(p => DetailsOfTargetRequest(), p => DetailsOfTargetEnabled())
            };

            // The redraw-plot node is the last one created. After this call, every node property
            // set by Initialize is non-null.
            InitRedrawPlotNode();
        }

        /// <summary>
        /// True only when the state compares endpoint against endpoint, is not a bin state, and its
        /// first X descriptor has a continuous unit. The first entry of the analogue X variability
        /// data must also carry both a minimum and a maximum. For example, a first entry of (0.5,
        /// 3.2) gives true, while (0.5, null) or an empty collection gives false.
        /// </summary>
        private bool RecalcEquationEnabled()
        {
            GFStateEntryOptions entryOptions = ViewModel.ChemicalList.StateEntryOption;
            // Raw X min/max pairs of the analogue chemicals. Only the first pair is inspected
            // below.
            var analogueXValuesMinMax = ViewModel.ChemicalList.StateInformation.AnalogueChemicalsVariability.RawXData.Values;

            // The cast and the index 0 assume XDescriptors holds at least one entry whose Item1 is
            // a ClientDataSourceOptions. The && chain evaluates left to right, so the cast is
            // reached only for endpoint-vs-endpoint, non-bin states.
            if (entryOptions.IsEndpointVsEndpoint() && !entryOptions.IsBinState() && ((ClientDataSourceOptions)entryOptions.XDescriptors[0].Item1).DataOptions.Unit.IsContinuousData() && analogueXValuesMinMax.Any())
            {
                if (analogueXValuesMinMax.First().Item1.HasValue)
                {
                    // Item1 and Item2 are the stored minimum and maximum. Both must be present to
                    // return true.
                    return analogueXValuesMinMax.First().Item2.HasValue;
                }
            }
            return false;
        }

        /// <summary>
        /// Same shape as RecalcEquationEnabled, but it checks the Y side: a non-bin state with a
        /// continuous Y unit and a raw Y min/max pair that has both bounds. It does not require an
        /// endpoint-vs-endpoint state.
        /// </summary>
        private bool DeactivateRecalcEquationEnabled()
        {
            GFStateEntryOptions entryOptions = ViewModel.ChemicalList.StateEntryOption;
            var analogueYMinMaxValues = ViewModel.ChemicalList.StateInformation.AnalogueChemicalsVariability.RawYData;

            // RawYData is a single pair, not a collection, so a null check replaces the Any() test
            // used for X.
            if (!entryOptions.IsBinState() && entryOptions.YDataOptions.Unit.IsContinuousData() && analogueYMinMaxValues != null)
            {
                if (analogueYMinMaxValues.Item1.HasValue)
                {
                    return analogueYMinMaxValues.Item2.HasValue;
                }
            }
            return false;
        }



        /// <summary>
        /// Lets the user define bins and switch the chemical list into a bin/box-plot state. It
        /// returns early, with no state change, whenever a dialog is cancelled or a data call
        /// yields nothing. Depending on the aggregation and bin state, ChangeStateAsync may be
        /// called once or twice, and bins may reach the final call empty.
        /// </summary>
        private async Task CreateBins(IGapFillingStateList gfList)
        {
            // Stays empty when there is no focused chemical, so the dialog then opens without a
            // prefilled row.
            string binString = "";

            //Take Focused Chemical as first
            if (gfList.StateInformation.FocusedChemical != null)
            {
                // The prefill is the focused chemical and a flag joined by "®". The flag is "F"
                // when prediction data is missing or undefined, otherwise "R" or "F" depending on
                // UseRecalcEquation. For example, chemical "A" with a recalculated equation gives
                // "A®R". The ?? binds before ?:, so a null PredictionData counts as undefined.
                binString = String.Format("{0}®{1}", new[]
                {
                    gfList.StateInformation.FocusedChemical??"",
                    gfList.StateInformation.PredictionData?.IsUndefined??true?"F":((EquationModelPredictionData)gfList.StateInformation.PredictionData).UseRecalcEquation?"R":"F"
                });
            }

            // The dataset dialog accepts booleans and empty cells but not dates. Names and
            // outcomes are limited to sizes 6 and 5 and may not be empty, and MinCount is 1.
            DataSetOptions dataSetOptions = new DataSetOptions
            {
                AcceptsBooleans = true,
                AcceptsEmpties = true,
                AcceptsDates = false,
                NameOptions = new DataNameOptions
                {
                    Size = 6,
                    PreventEmpties = true
                },
                OutcomeOptions = new DataNameOptions
                {
                    Size = 5,
                    PreventEmpties = true
                },
                MinCount = 1
            };


            var dataSetResult =
                await ViewModel.Contract.Shell.MessageBoxRequestProvider.RequestDataSetAsync
                    ("Creation of Bins", dataSetOptions, binString);

            // A cancelled dialog, or a table with fewer than two columns, ends the flow. The later
            // GetBins call reads columns 0 and 1.
            if (!dataSetResult.Ok || dataSetResult.Result.DataColumns.Count < 2)
            {

                return;
            }


            // Collects the Value of each bin returned by GetBins and is passed to
            // ChangeStateAsync. On paths that never call GetBins, it stays empty.
            List<string> bins = new List<string>();

            DataAggregationType newAggregationTypeOn;
            // Only medium-property states ask the user to choose an aggregation. Yes maps to "Max"
            // and No maps to "Min". Any other state keeps the list's current aggregation, so the
            // comparison below is then always equal.
            if (gfList.EndpointSummaryOptions.IsMediumPropertyState())
            {
                newAggregationTypeOn =
                    await ViewModel.Contract.Shell.MessageBoxRequestProvider.RequestAnswerAsync<DataAggregationType>(
                        new DynamicString("AggragationRequestText", Lang.ResourceManager),
                        new DynamicString("AggragationRequestCaption", Lang.ResourceManager),
                        new List<RequestButton<DataAggregationType>>()
                        {
                                                new RequestButton<DataAggregationType>(BoolAnswer.Yes, new DynamicString("Max", Lang.ResourceManager)),
                                                new RequestButton<DataAggregationType>(BoolAnswer.No, new DynamicString("Min", Lang.ResourceManager))
                        });

                // Undefined means the question was dismissed without a choice, and the flow stops.
                if (newAggregationTypeOn == DataAggregationType.Undefined)
                {
                    return;
                }
            }
            else
            {
                newAggregationTypeOn = gfList.DataAggregationType;
            }

            
            var currentAggregation = gfList.DataAggregationType;

            CreateStateResult newStateResult;
            // A changed aggregation requires a new state. An unchanged one reuses gfList and, if
            // needed, loads cumulated data first.
            if (currentAggregation != newAggregationTypeOn)
            {
                // Outside a bin state, a fresh box-plot state is built with the new aggregation. A
                // null result means CreateState failed, and the flow stops.
                if (!gfList.StateEntryOption.IsBinState())
                {
                    newStateResult = await CreateBoxPlotStateAsync(newAggregationTypeOn);
                    if (newStateResult == null)
                    {
                        return;
                    }
                }
                else
                {
                    // Already in a bin state, the current options and list are cloned, and only
                    // the clone gets the new aggregation.
                    newStateResult = new CreateStateResult
                    {
                        NewLoadOption = ViewModel.ChemicalList.StateEntryOption.Clone() as LoadStateOptions,
                        NewState = gfList.Clone() as IGapFillingStateList,
                    };
                    ((IGapFillingStateList)newStateResult.NewState).DataAggregationType = newAggregationTypeOn;

                    // Sets both the original list and the view model's state information back to
                    // the previous aggregation, so only the cloned state carries the new value.
                    gfList.DataAggregationType = ViewModel.ChemicalList.StateInformation.DataAggregationType = currentAggregation;
                }



                // Descriptors are added to the new load options before bins are requested, when
                // those options ask for descriptors to be retrieved.
                if(newStateResult.NewLoadOption.RetrieveDescriptors)
                {
                    await Contract.CmdData?.AddDescriptorsAsync(((GFStateEntryOptions) newStateResult.NewLoadOption));
                }

                // With retrieved X descriptors, bins are computed against the new state from the
                // whole dataset result. The state change happens here and the method returns,
                // skipping the box-plot step at the end. An empty bin result ends the flow without
                // a state change.
                if (newStateResult.NewLoadOption.RetrieveDescriptors && newStateResult.NewLoadOption.XDescriptors != null && newStateResult.NewLoadOption.XDescriptors.Count > 0)
                {
                    var binResult = await Contract.DataExchange.GetBins(
                          (IGapFillingStateList)newStateResult.NewState, dataSetResult.Result);

                    if (binResult.Count == 0)
                    {
                        return;
                    }
                    binResult.ForEach(e => bins.Add(e.Value));
                    ViewModel.ChangeStateAsync(newStateResult, bins);
                    return;
                }



                // Without X descriptors, the new state replaces gfList. Control then falls through
                // to the box-plot step below with bins still empty, and that step uses the new
                // state's aggregation.
                gfList = (IGapFillingStateList)newStateResult.NewState;
            }
            else
            {
                // When cumulated data already exists, this branch does nothing. The method goes
                // straight to the box-plot step with empty bins.
                if (gfList.StateInformation.CumulatedData == null)
                {
                    // An empty DataCount means the Y points were never loaded. They are fetched
                    // for the first Y descriptor with the list's aggregation, then counted and
                    // stored as text in DataCount.
                    if (string.IsNullOrEmpty(gfList.StateInformation.DataCount))
                    {
                        var yDataSource = ((ClientDataSourceOptions)(gfList.StateEntryOption.YDataOptions));
                        
                        gfList.StateInformation.CumulatedData = new OutcomeData();
                        gfList.StateInformation.CumulatedData.Points = await ViewModel.Contract.DataExchange.GetTransformedPointsData(gfList.StateEntryOption.YDataOptions,
                            new[] { yDataSource.Descriptors[0].Id }, false, aggregationTypes: new List<DataAggregationType> { gfList.DataAggregationType });
                        gfList.StateInformation.DataCount = gfList.StateInformation.CumulatedData.Points.Rows.Count().ToString();

                        // After loading, the bin dialog is shown again with the same options and
                        // prefill. Its table replaces the one from the first dialog, and it is
                        // validated the same way: it must be confirmed and have at least two
                        // columns.
                        var newDataSetResult =
                await ViewModel.Contract.Shell.MessageBoxRequestProvider.RequestDataSetAsync
                    ("Creation of Bins", dataSetOptions, binString);

                        if (!newDataSetResult.Ok || newDataSetResult.Result.DataColumns.Count < 2)
                        {
                            return;
                        }

                        dataSetResult.Result = newDataSetResult.Result;

                        // The user confirms continuing after the data-count message, with No as
                        // the default. Answering No stops the flow, leaving the loaded cumulated
                        // data and DataCount in place on the list.
                        var answer =
                        await ViewModel.Contract.Messenger.RequestAnswerAsync(
                        new DynamicString("DataCountExceededMaxCumulatedRowsTextOnlyCreateBins", Lang.ResourceManager),
                        new DynamicString("DataCountExceededMaxCumulatedRowsCaption", Lang.ResourceManager),
                        BoolAnswer.No);

                        if(answer.BoolAnswer == BoolAnswer.No)
                        {
                            return;
                        }


                    }

                    // Bins come from only the first two columns of the dataset table. An empty
                    // result ends the flow.
                    var binResult = await Contract.DataExchange.GetBins(
                         gfList, new[] { dataSetResult.Result.DataColumns[0], dataSetResult.Result.DataColumns[1] });
                    if (binResult.Count == 0)
                    {
                        return;
                    }
                    binResult.ForEach(e => bins.Add(e.Value));
                    // Applies a cloned copy of the current options and list together with the
                    // bins. Execution then continues into the box-plot step below, which calls
                    // ChangeStateAsync a second time.
                    await ViewModel.ChangeStateAsync(new CreateStateResult
                    {
                        NewLoadOption = ViewModel.ChemicalList.StateEntryOption.Clone() as LoadStateOptions,
                        NewState = gfList.Clone() as IGapFillingStateList,
                    }, bins);
                }
            }


            // Final step on every path that has not already returned. It builds a box-plot state
            // using gfList's aggregation, which is the new state's value when gfList was replaced
            // at the reassignment above.
            CreateStateResult boxPlotState = await CreateBoxPlotStateAsync(gfList.DataAggregationType);
            if (boxPlotState == null)
            {
                return;
            }
            // CreateBoxPlotStateAsync already sets IndividualBinsMinCount to 1. It is set again
            // here on the returned options before they are applied.
            boxPlotState.NewLoadOption.IndividualBinsMinCount = 1;

            if (boxPlotState.NewLoadOption.RetrieveDescriptors)
            {
                await Contract.CmdData?.AddDescriptorsAsync((GFStateEntryOptions)boxPlotState.NewLoadOption);
            }
           
            // bins holds values only on the path that first loaded cumulated data. On the other
            // paths that reach here, it is empty.
            await ViewModel.ChangeStateAsync(boxPlotState,
                         bins);
        }

        /// <summary>
        /// Builds a new state from a clone of the current entry options, with
        /// IndividualBinsMinCount set to 1 and the X data source options rebuilt. CreateState is
        /// asked not to preserve bin information. It returns null when CreateState returns null.
        /// Otherwise it stamps the requested aggregation on the new state.
        /// </summary>
        private async Task<CreateStateResult> CreateBoxPlotStateAsync(DataAggregationType newAggregation)
        {
            // The as cast yields null if the current entry option is not a GFStateEntryOptions;
            // the next line then assigns through it.
            GFStateEntryOptions newLoadOptions = ViewModel.ChemicalList.StateEntryOption.Clone() as GFStateEntryOptions;

            newLoadOptions.IndividualBinsMinCount = 1;

            // Rebuilds the clone's X data source options from the current entry options; the call
            // passes -1 as its second argument.
            ViewModel.SetClientDataSourceOptionsX(newLoadOptions, -1, ViewModel.ChemicalList.StateEntryOption as GFStateEntryOptions);

            var newState = await Contract.DataExchange.CreateState(
                                               (XmlStateOptions)newLoadOptions,
                                               null, null,
                                               preserveBinInformation: false);

            if (newState == null)
            {
                return null;
            }

            // Writes the aggregation both to the state information and to the calculation options
            // of the state's entry option, so the two agree.
            newState.StateInformation.DataAggregationType = newState.StateInformation.StateEntryOption.CalcOptions.DataAggregationType = newAggregation;

            CreateStateResult result = new CreateStateResult
            {
                NewLoadOption = newLoadOptions,
                NewState = newState,
            };

            return result;
        }

        /// <summary>
        /// Refreshes all option nodes when the running task, the active view or all properties of the view model change
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/></param>
        /// <param name="e">The e<see cref="PropertyChangedEventArgs"/></param>
        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // A null or empty PropertyName is the standard INotifyPropertyChanged signal that all
            // properties changed, so it also triggers the refresh.
            if (e.PropertyName == "RunningTaskName" || e.PropertyName == "ActiveView" || string.IsNullOrEmpty(e.PropertyName))
            {
                // Uses reflection over this object's public properties, keeps the values that are
                // OptionNode instances, and calls Refresh on each. New node properties are
                // therefore picked up without being registered anywhere.
                GetType().GetProperties()
                         .Select(property => property.GetValue(this))
                         .OfType<OptionNode>()
                         .ToList()
                         .ForEach(node => node.Refresh());
            }
        }

        /// <summary>
        /// GetFocusedPoints
        /// </summary>
        /// <param name="result">The result<see cref="List{CompoundPoint}"/></param>
        /// <returns>The <see cref="bool"/></returns>
        private bool GetFocusedPoints(out List<CompoundPoint> result)
        {

            // result is always assigned, as out requires. When the active model is not a
            // LineViewControl, the caller receives an empty list and false.
            result = new List<CompoundPoint>();
            if (ViewModel.ActiveModel is not LineViewControl lvc)
                return false;
            // Copies the line view's focused points into a new list and reports success.
            result = lvc.GetFocusedPoints().ToList();
            return true;
        }
    }
}
