/*
 * Handles three gap-filling option actions: saving an edited QSAR layout, changing how Y data is
 * aggregated, and defining bins for continuous X and Y descriptor data. Each action hands the real
 * state change to the active gap-filling session of a state list and reports the outcome through
 * DialogService. Binning may first switch the approach to read-across. It then builds X and Y
 * ranges and asks BinController for bin definitions. The binned unit families and their
 * transformations go into a new family group before CreateBins runs, and the binned families are
 * then removed from the container-supplied group.
 */
using RENDALOR.Localization;
using RENDALOR.StructureMap2;
using RENDALOR.Toolbox.CS.Declarations.GapFilling.Options;
using RENDALOR.Toolbox.CS.Declarations.ListCreateOptions;
using RENDALOR.Toolbox.CS.Declarations.Qsars.Layout;
using RENDALOR.Toolbox.CS.ToolboxQsarEditor;
using RENDALOR.Controls.Wizard;
using RENDALOR.Toolbox.CS.Declarations.ToolboxObjectsMetadata;
using RENDALOR.UI.WPF.Tools.Decorators.Models;
using RENDALOR.UoM.Interfaces;
using OxyPlot;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using Toolbox.Client.Declarations;
using Toolbox.Client.Declarations.GapFilling;
using Toolbox.Client.Declarations.Subcategorization;
using Toolbox.Docking.Client.Services;
using Toolbox.General.Data;
using Toolbox.General.Objects;
using Toolbox.General.Objects.Qsars;
using Toolbox.General.Predictions;
using Toolbox.UI.WP.GapFilling.Common;
using Toolbox.UI.WPF.Controls.GapFilling.GraphDrawing;
using Toolbox.UI.WPF.Controls.TwoTierSelection.Misc;
using Toolbox.UI.WPF.Dialogs.GapFilling.Bins.Controller;
using Brush = System.Windows.Media.Brush;
using Color = System.Windows.Media.Color;

namespace Toolbox.UI.WPF.Controls.GapFilling.ViewModels.Options
{
    public partial class OptionsModulesLoader : INotifyPropertyChanged, IOptionNodeContainer
    {
        #region Methods


        /// <summary>
        /// Saves through the active session of the given state list. On success it shows a
        /// confirmation, marks the state as having a saved model and closes the wizard. On failure
        /// it only shows a message and leaves the wizard open.
        /// </summary>
        private async Task ToolboxQsarEditor_SaveQsar(IGapFillingStateList stateList, ToolboxQsarEditorWizardWindow qsarEditorWizard, ToolboxQsarEditorLayout editedLayout, Wizard<ToolboxQsarEditorLayout> wizard)
        {
            ToolboxQsarEditorLayout layout = ToolboxQsarEditorLayout.CopyFrom(editedLayout);

            //Line breaks are removed from the caption before saving.
            layout.QmrfData.Caption = layout.QmrfData.Caption.Replace("\n", "").Replace("\r", "");

            // The boolean returned by the session alone decides which message is shown and whether
            // the wizard closes.
            bool saved = await stateList.ActiveGapFillingSession.SaveToolboxQsar(stateList, layout);

            if (saved)
            {
                DialogService.ShowMessage(
                  Toolbox.UI.WPF.Controls.GapFilling.Properties.Lang.ResourceManager.Translate("OptionsModules.ModelSaved"), Toolbox.UI.WPF.Controls.GapFilling.Properties.Lang.ResourceManager.Translate("Message.Information"),
                  null, TextAlignment.Center);

                // Set only on the success path, so a failed save leaves HasSavedModel as it was.
                stateList.StateInformation.HasSavedModel = true;
                // Dispatcher.Invoke runs Close on the UI thread, whichever thread the code after
                // the await resumed on.
                Application.Current.Dispatcher.Invoke(qsarEditorWizard.Close);
            }
            else
            {

                DialogService.ShowMessage(
               Toolbox.UI.WPF.Controls.GapFilling.Properties.Lang.ResourceManager.Translate("OptionsModules.ModelNotSaved"), Toolbox.UI.WPF.Controls.GapFilling.Properties.Lang.ResourceManager.Translate("Message.Information"),
               null, TextAlignment.Center);

            }
        }

        #endregion

        /// <summary>
        /// Changes the aggregation of the Y data; when the default model is used, a new model is built after confirmation.
        /// </summary>
        /// <param name="newAggregation">The new aggregation type.</param>
        /// <returns>The result of the state change, or null if the user cancelled.</returns>
        private async Task<Toolbox.Client.Declarations.GapFilling.CreateStateResult> ChangeAggregation(DataAggregationType newAggregation)
        {
            var gfList = ViewModel.ChemicalList;
            Toolbox.Client.Declarations.GapFilling.CreateStateResult result = null;

            // Only the default-model approach needs a model rebuild for a new aggregation, so only
            // it asks for confirmation. Declining returns the still-null result, and callers must
            // treat null as a cancel.
            if (gfList.StateEntryOption.PredictionOptions.approach == ToolboxPredictionApproach.DefaultModel)
            {
                if (DialogService.Confirm(Toolbox.UI.WPF.Controls.GapFilling.Properties.Lang.ResourceManager.Translate("BuildModelRequest"), Toolbox.UI.WPF.Controls.GapFilling.Properties.Lang.ResourceManager.Translate("BuildModelRequestTitle"), false, TextAlignment.Center, 550, 200))
                    result = await gfList.ActiveGapFillingSession
                        .BuildModel(gfList, null, false, newAggregation);
                else
                    return result;
            }
            else
            {
                // Other approaches apply the aggregation directly through ChangeYDataUsage.
                result = await gfList.ActiveGapFillingSession
                    .ChangeYDataUsage(gfList, newAggregation);

                // Only this branch reports errors. A failed BuildModel result is returned to the
                // caller without any message.
                if (result.Success == false)
                {
                    DialogService.ShowMessage(result.ErrorMessage, Toolbox.UI.WPF.Controls.GapFilling.Properties.Lang.ResourceManager.Translate("Message.Title"), null, TextAlignment.Center);
                }
            }

            return result;
        }

        #region Private Method

        /// Performs UpdateContinuousBins operation.
        private async Task UpdateContinuousBins(IGapFillingStateList gfList)
        {
            // Binning does not go ahead under a continuous-only approach. The user must agree to
            // switch to read-across. Declining, or a switch that fails, ends the method before any
            // bin dialog opens.
            if(PredictionApproachHelper.IsContinuousApproachOnly(gfList.StateInformation.PredictionOptions.approach))
            {
                if(DialogService.Confirm(Toolbox.UI.WPF.Controls.GapFilling.Properties.Lang.ResourceManager.Translate("ChangeApproach.Message"), null, false, TextAlignment.Center, 550, 200))
                {
                    var result = await gfList.ActiveGapFillingSession.ChangeGapFillingApproach(gfList, ToolboxPredictionApproach.ReadAcross);

                    if (result.Success == false) //update current state if needed
                    {
                        DialogService.ShowMessage(result.ErrorMessage, Toolbox.UI.WPF.Controls.GapFilling.Properties.Lang.ResourceManager.Translate("WarningMessage.Title"), null, TextAlignment.Center);

                        return; //unexpected error, do nothing
                    }
                    else
                    {
                        // From here on the method works on the state list returned by the approach
                        // change, not the one passed in.
                        gfList = result.StateList;
                    }
                }
                else
                {
                    return;
                }
            }

            DescriptorRange xBinnedDescriptor;
            DescriptorRange yBinnedDescriptor;
            xBinnedDescriptor = null;
            yBinnedDescriptor = null;

            // A range is built only for an axis that reports data. If neither axis has data,
            // binResult stays empty and the check at the later null test skips all binning.
            bool xDataAvailable = XDataAvailable();
            bool yDataAvailable = YDataAvailable();

            //UoM: Quantity for the first element of the list..
            if(xDataAvailable)
            {
                // The unit comes from the first X descriptor only. The range values come from the
                // first entry of RawXData, so any further entries are ignored here.
                var unit = gfList.StateEntryOption.XDescriptors[0].Item1.DataOptions.Unit;
                var rawXDataFirstPair = gfList.StateInformation.AnalogueChemicalsVariability.RawXData.Values.First();
                xBinnedDescriptor = new DescriptorRange(Toolbox.UI.WPF.Controls.GapFilling.Properties.Lang.ResourceManager.Translate("DescriptorX"), unit, rawXDataFirstPair.Item1.Value, rawXDataFirstPair.Item2.Value);
                            }

            if (yDataAvailable)
            {
                var rawYData = gfList.StateInformation.AnalogueChemicalsVariability.RawYData;
                // Y uses the single RawYData pair and the unit from the Y data options.
                yBinnedDescriptor = new DescriptorRange(Toolbox.UI.WPF.Controls.GapFilling.Properties.Lang.ResourceManager.Translate("DescriptorY"), gfList.StateEntryOption.YDataOptions.Unit, rawYData.Item1.Value, rawYData.Item2.Value);
            }

// Starts empty so the single-axis branches can fill in just one descriptor. In the two-axis branch
// this object is replaced by DefineBins' result, which may be null.
Toolbox.UI.WPF.Dialogs.GapFilling.Bins.Controller.BinResult binResult = new Toolbox.UI.WPF.Dialogs.GapFilling.Bins.Controller.BinResult();

            if (xDataAvailable && yDataAvailable)
            {
                binResult = BinController.DefineBins(xBinnedDescriptor, yBinnedDescriptor);
            }
            else if (xDataAvailable)
            {
                // Only the X part of the returned result is kept. A null result leaves binResult
                // empty, so nothing is binned.
                var xBin = BinController.DefineBins(xBinnedDescriptor, null);
                if (xBin != null)
                {
                    binResult.XBinnedDescriptor = xBin.XBinnedDescriptor;
                }
            }
            else if (yDataAvailable)
            {
                // Mirrors the X-only case: only the Y descriptor is copied across, and a null
                // result means no binning.
                var yBin = BinController.DefineBins(null, yBinnedDescriptor);

                if (yBin != null)
                {
                    binResult.YBinnedDescriptor = yBin.YBinnedDescriptor;
                }
            }

            // Binning goes ahead if at least one axis came back with a binned descriptor.
            if (binResult != null && (binResult.XBinnedDescriptor != null || binResult.YBinnedDescriptor != null))
            {
                // Collects each binned family to register and the identity of each continuous
                // unit's quantity family. The set removes duplicates when X and Y share a family.
                HashSet<Guid> descriptorQuantityFamilyIdentity = new HashSet<Guid>();
                var list = new List<ICustomFamily>();

                if (binResult.XBinnedDescriptor != null)
                {
                    list.Add(binResult.XBinnedDescriptor.UnitResult.BinnedFamily);
                    descriptorQuantityFamilyIdentity.Add(binResult.XBinnedDescriptor.UnitResult.ContinuousUnit.Family.Identity);
                }

                if (binResult.YBinnedDescriptor != null)
                {
                    list.Add(binResult.YBinnedDescriptor.UnitResult.BinnedFamily);
                    descriptorQuantityFamilyIdentity.Add(binResult.YBinnedDescriptor.UnitResult.ContinuousUnit.Family.Identity);
                }

                IFamilyGroup family = null;

                family = StructureMapContainer.Container.GetInstance<IFamilyGroup>();
                // The new group keeps only the families whose identity matches one of the
                // continuous units' families collected above. The binned families are then added
                // to it.
                var familyGroup = family.NewGroup((i) => descriptorQuantityFamilyIdentity.Contains(i.Identity)); //Clone to allow revert by dropping clone
                familyGroup.AddCustomFamilies(list);

                try
                {
                    // Either option may stay null. CreateBins receives null for the axis that was
                    // not binned.
                    GfBinnedDataSourceOptions gfBinnedDescriptorXBins = null;
                    GfBinnedDataOptions gfBinnedDescriptorYBins = null;

                    var transformations = new List<RENDALOR.UoM.Interfaces.CustomTransformation.ITransformation>();

                    if (binResult.XBinnedDescriptor != null)
                    {
                        transformations.Add(binResult.XBinnedDescriptor.UnitResult.Transformation);

                        // X bins are defined on the first X descriptor only, matching the range
                        // taken from the first X descriptor earlier.
                        gfBinnedDescriptorXBins = new GfBinnedDataSourceOptions(gfList.StateEntryOption.XDescriptors.First().Item1, familyGroup, binResult.XBinnedDescriptor.UnitResult.BinnedFamily);
                        // The aggregation chosen in the bin dialog replaces the one on the new
                        // data source options.
                        gfBinnedDescriptorXBins.DataOptions.AggregationType = binResult.XBinnedDescriptor.DescriptorAggregation;
                    }

                    if (binResult.YBinnedDescriptor != null)
                    {
                        transformations.Add(binResult.YBinnedDescriptor.UnitResult.Transformation);

                        var gfBinnedDescriptorYOptions = gfList.StateEntryOption.YDataOptions;
                        // Y bins wrap the current Y data options, keep their unit, and take the
                        // aggregation chosen in the dialog.
                        gfBinnedDescriptorYBins = new GfBinnedDataOptions(gfBinnedDescriptorYOptions, gfBinnedDescriptorYOptions.Unit, familyGroup, binResult.YBinnedDescriptor.UnitResult.BinnedFamily);
                        gfBinnedDescriptorYBins.AggregationType = binResult.YBinnedDescriptor.DescriptorAggregation;
                    }

                    // Each binned family's transformation is registered on the new group before
                    // CreateBins runs. overwrite is false and addUsage is true.
                    familyGroup.SetTransformations(transformations, overwrite: false, addUsage: true);

                    // The session builds the binned state from the given options; a null option
                    // means that axis is not binned.
                    await gfList.ActiveGapFillingSession.CreateBins(gfList, gfBinnedDescriptorXBins, gfBinnedDescriptorYBins);
                }
                finally
                {
                    // Runs even if CreateBins throws. It removes the binned families from the
                    // group obtained from the container, not from the new group, and skips any
                    // family whose identity is Guid.Empty.
                    if(binResult != null && family != null && family.Families() != null) //Should never happen, family should never be null
                    {
                        if(binResult.XBinnedDescriptor != null && binResult.XBinnedDescriptor.UnitResult != null && binResult.XBinnedDescriptor.UnitResult.BinnedFamily != null)
                        {
                            if(!binResult.XBinnedDescriptor.UnitResult.BinnedFamily.Identity.Equals(System.Guid.Empty))
                                family.RemoveCustomFamily(binResult.XBinnedDescriptor.UnitResult.BinnedFamily);
                        }
                        if (binResult.YBinnedDescriptor != null && binResult.YBinnedDescriptor.UnitResult != null && binResult.YBinnedDescriptor.UnitResult.BinnedFamily != null)
                        {
                            if (!binResult.YBinnedDescriptor.UnitResult.BinnedFamily.Identity.Equals(System.Guid.Empty))
                                family.RemoveCustomFamily(binResult.YBinnedDescriptor.UnitResult.BinnedFamily);
                        }
                    }
                }

                // Drops the local reference to the container group once cleanup has run.
                family = null;
            }
        }
        #endregion
    }
}
