/*
 * Handlers for session-level requests on the gap-filling options screen: recomputing missing
 * values, explaining the prediction domain, calculating Q2, changing the unit shown in a figure
 * title, removing marked data and comparing a focused analogue with the target. Each handler reads
 * its state from ViewModel.ChemicalList and hands the work to the active gap-filling session, the
 * client service or the explain service, then shows the outcome through a dialog, a warning or the
 * view model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.ComponentModel;
using Toolbox.Docking.Client.Services;
using Toolbox.Client.Declarations;
using Toolbox.Client.Declarations.Results;
using RENDALOR.Toolbox.CS.Declarations.GapFilling.Options;
using RENDALOR.Toolbox.CS.Declarations.ToolboxObjectsMetadata;
using RENDALOR.Toolbox.CS.Declarations.Substance;
using RENDALOR.UoM.Interfaces;
using RENDALOR.UoM.Interfaces.SmoothConvert;
using RENDALOR.Localization;
using Toolbox.UI.WPF.Controls.GapFilling.Properties;
using Toolbox.UI.WPF.Controls.GapFilling.Models.GapFillingModels;
using Toolbox.UI.WPF.Controls.GapFilling.GraphDrawing.Models;
using Toolbox.UI.WP.GapFilling.Common;
using RENDALOR.UI.WPF.Controls.UoM.SelectConvertUnit;

namespace Toolbox.UI.WPF.Controls.GapFilling.ViewModels.Options
{
    public partial class OptionsModulesLoader : INotifyPropertyChanged,
                                                IOptionNodeContainer
    {
        private async Task RecomputeMissingValues()
        {
            await ComputeMissingValues(ViewModel.ChemicalList);
        }

        private async void ExplainDomain()
        {
            // The explanation path depends on the prediction approach: an external QSAR uses its
            // own domain explainer, while any other approach explains against a training set built
            // from the model chemicals.
            if (ViewModel.ChemicalList.StateEntryOption.PredictionOptions.approachOptions is GFExternalQsarOptions externalOptions)
            {
                // First throws if no client QSAR has the GUID stored in the external options, so
                // that QSAR must be loaded in the client.
                var qsar = ClientService.Client.Qsars.First(candidate => candidate.Guid == externalOptions.external.qsarId);

                if (qsar.HasDomain)
                {
                    var explainResult = new ExplainResult(CurrentUiStateService.GetCurrentState(), ViewModel.ChemicalList.TargetChemical, null, null, qsar);
                    await ExplainService.DisplayDomain(qsar, explainResult, qsar.ClientDomainExplainer);
                }
                else
                {
                    Application.Current.Dispatcher.Invoke(() => Global.ShowWarning(Lang.QsarDomainNotSupported, Lang.PredictionApproui));
                }
            }
            else
            {
                List<int> modelIndexes = new List<int>();

                foreach (var modelChemicalGuid in ViewModel.ChemicalList.StateInformation.ModelChemicalGuids)
                {
                    // Indexes are added in the same order as ModelChemicalGuids, so the training
                    // set lists the model chemicals in that order.
                    modelIndexes.Add(ViewModel.ChemicalList.IndexOfChemId(modelChemicalGuid));
                }

                // The training set is a new chemical list taken from the current list at the
                // collected indexes, captioned with the translated training-set title.
                var trainingSet = new global::Toolbox.Client.Declarations.DataStructures.ChemicalList(Lang.ResourceManager.Translate("DomainTrainingSet.Caption"), ViewModel.ChemicalList, modelIndexes);

                var explainResult = new ExplainResult(CurrentUiStateService.GetCurrentState(), ViewModel.ChemicalList.TargetChemical, trainingSet);


                await ExplainService.ExplainExact(explainResult, "EXPLAIN-DOMAIN-E8C1EA79-7B94-4D51-A60D-32460E0F333F");

            }
        }

        private async void CalculateQ2RequestAsync()
        {
            IGapFillingStateList chemicalList = ViewModel.ChemicalList;
            var q2Result = await chemicalList.ActiveGapFillingSession.CalculateQ2(chemicalList);

            // A null or empty result from the session means success and shows the standard success
            // text; any other text is shown to the user as it is.
            var message = string.IsNullOrEmpty(q2Result) ? Lang.ResourceManager.Translate("Q2CalculatedSuccessfully.Message") : q2Result;

            DialogService.ShowMessage(message, Lang.ResourceManager.Translate("InformationMessage.Title"), null, TextAlignment.Center);
        }

        private async void ChangeFigureTitleUnit()
        {
            // Only Cartesian views carry a title unit, so other views and a missing active model
            // make this a no-op.
            if (ViewModel.ActiveModel != null && ViewModel.ActiveView is CartesianView cartesianView)
            {
                var defaultUnit = ViewModel.ChemicalList.StateEntryOption.YDataOptions.Unit;
                // When the view has no title unit yet, the Y data unit is used both as the source
                // and as the current selection.
                var titleUnit = cartesianView.TitleUnit ?? defaultUnit;
                SelectDefaultUnitWindow unitWindow = new SelectDefaultUnitWindow(defaultUnit, titleUnit);

                unitWindow.FromConvertTo = new FromConvertTo(defaultUnit, titleUnit);

                if (DialogService.ShowDialog(unitWindow, WindowStartupLocation.CenterOwner))
                {
                    var fromConvertTo = unitWindow.FromConvertTo;
                    if (fromConvertTo is null)
                    {
                        throw new Exception(string.Format(Lang.ResourceManager.Format("SelectedUnitNull", titleUnit.FullString)));
                    }
                    else
                    {
                        // The session returns a pair: Item1 is the unit now in the title and Item2
                        // is the list of rewritten titles.
                        var titles = await ViewModel.ChemicalList.ActiveGapFillingSession.SetUnitsInFigureTitle(ViewModel.ChemicalList, fromConvertTo);
                        cartesianView.Titles = titles.Item2;
                        cartesianView.TitleUnit = titles.Item1;
                        // Reassigning the view routes it through the ActiveView setter, so
                        // whatever that setter does runs again after the titles have changed.
                        ViewModel.ActiveView = ViewModel.ActiveView;

                    }
                }
            }
        }

        private async void RemoveAllMarkedData()
        {
            await ViewModel.RemoveAllMarkedData();
        }

        private async void ShowComparisonOfDifferences()
        {
            // Without focused points the comparison has nothing to work on and ends silently.
            if (!GetFocusedPoints(out List<CompoundPoint> points))
            {
                return;
            }

            var firstPoint = points.FirstOrDefault();
            // The comparison runs only when exactly one point is focused, that point has data and
            // it is not an externally predicted point.
            if (firstPoint != null && points.Count == 1 &&
                firstPoint.DataIds.Count > 0 &&
                !points[0].FullState.HasFlag(PointState.PredictedExternals))
            {
                using (var progress = Progress.BeginIndeterminate(Lang.ResourceManager.Translate("RetrievingDifferences.ProgessBar")))
                {
                    ChemicalRef[] targetRefs = new ChemicalRef[1]
                          {ViewModel.ChemicalList.TargetChemical.ChemRef };
                    ChemicalRef[] analogueRefs = new ChemicalRef[1]
                        {ViewModel.ChemicalList.GetChemicalById(firstPoint.ChemId) };

                    var differingProfilers = new List<ProfilerToolboxObjectInfo>();

                    // Only profilers that have a model list and either a knowledge base or an
                    // experimental database are compared. Each one costs two awaited category
                    // requests, made one after the other.
                    foreach (var profiler in ClientService.Client.Profilers
                                                         .Where(candidate => candidate.HasModelList &&
                                                                                  (candidate.HasKnowledgeBase ||
                                                                                   candidate.HasExperimentalDatabase)))
                    {
                        var targetCategories = await ClientService.Client.GetCategoryOfAsync(ViewModel.ChemicalList, profiler, "", targetRefs, "");
                        var analogueCategories = await ClientService.Client.GetCategoryOfAsync(ViewModel.ChemicalList, profiler, "", analogueRefs, "");

                        // The check is symmetric. For example, a target with categories {A, B} and
                        // an analogue with {A} differ, because B is missing on the analogue side.
                        // Repeated categories don't change the result, because the test is
                        // Contains.
                        if (analogueCategories.Any(category => !targetCategories.Contains(category))
                            || targetCategories.Any(category => !analogueCategories.Contains(category)))
                        {
                            differingProfilers.Add(profiler);
                        }
                    }
                    // The popup is opened on the UI dispatcher, and only when at least one
                    // profiler gives different categories.
                    await Application.Current.Dispatcher.InvokeAsync(async () =>
                    {
                        if (differingProfilers.Count > 0)
                        {
                            ManageComparisonOfDifferencesPopUp(differingProfilers);
                        }
                        progress?.Dispose();

                    });
                }

            }

        }
        
    }
}
