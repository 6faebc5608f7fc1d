/*
 * Drives a report wizard for a mixture prediction whose result holds a composite layout: a default
 * single layout plus further single layouts, each with its own user data keyed by object id.
 * AddReportItems turns every single result into a parent item followed by a layout item and one
 * item per section. It records them both in the shared Items list and in a per-key dictionary.
 * SetResult walks that dictionary to write the UI state back into the matching single result.
 * Reinitialize swaps one single layout, rebuilds the result and regenerates all items from
 * scratch.
 */
using Toolbox.Client.Declarations;
using Toolbox.Client.Declarations.Helpers;
using Toolbox.Client.Declarations.Report;
using Toolbox.General.Objects.Qsars;
using Toolbox.General.UserData;
using Toolbox.Modules.Report.Properties;
using Toolbox.Modules.Report.Wizard.Items;
using Toolbox.Modules.Report.Wizard.Registry;
using Toolbox.Modules.Report.Wizard.Wizards.Interfaces;
using Toolbox.UI.WPF.Controls.Wizard;
using RENDALOR.Localization;
using RENDALOR.Toolbox.CS.Declarations.Reporting.Layout;
using RENDALOR.Toolbox.CS.Declarations.Reporting.Layout.Prediction;
using RENDALOR.Toolbox.CS.Declarations.Wizard.Layout;
using RENDALOR.Toolbox.CS.Declarations.Wizard.Layout.Components.Sections;
using RENDALOR.Toolbox.CS.Wizard;
using RENDALOR.UI.WPF.Wizard;
using RENDALOR.UI.WPF.Wizard.CustomEventArgs;
using RENDALOR.UI.WPF.Wizard.Interfaces;
using RENDALOR.UI.WPF.Wizard.ListWizard;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Toolbox.Modules.Report.Wizard.Wizards.Abstraction;

namespace Toolbox.Modules.Report.Wizard.Wizards;

public class MixtureReportWizard : ReportWizard<MixtureReportWizardResult>, ITwoTierWizard, IPredictionWizard,
    IDynamicLayoutWizard
{
    private readonly IChemicalList _chemicalList;
    /// <summary>
    /// Holds only the parent item of each prediction, in result order, while Items also holds their
    /// children.
    /// </summary>
    private List<IWizardItem> _topLevelItems;
    private List<ReportLayoutPredictionID> _predictionIds;
    protected MixtureReportWizardResult _result;

    /// <summary>
    /// Maps each result key to its parent item followed by that prediction's child items; SetResult
    /// relies on this grouping to know which single result each item fills.
    /// </summary>
    protected Dictionary<int, IEnumerable<IWizardItem>> _predictionsWizardItems;

    private readonly ClientWizardImports _clientImports;

    /// <summary>
    /// Read-only wrapper over the same list as _predictionIds, so PredictionIds exposes it without
    /// letting callers change it.
    /// </summary>
    private readonly IReadOnlyList<ReportLayoutPredictionID> _readOnlyPredictionIds;

    private readonly IReadOnlyDictionary<int, PredictionUserDataTB4> _predictionsUserData;

    /// <summary>
    /// No cancel action is passed to the base, and no items exist until AddReportItems runs.
    /// </summary>
    public MixtureReportWizard(Window ownerWindow, MixtureCompositePredictionReportLayoutTB4 reportLayout,
        Dictionary<int, PredictionUserDataTB4> predictionsUserData, ClientWizardImports clientImports, IChemicalList chemicalList,
        List<ReportLayoutPredictionID> predictionIds, OnWizardFinishAction onFinishAction)
        : base(ownerWindow, onFinishAction, null)
    {
        _clientImports = clientImports;
        _chemicalList = chemicalList;
        _predictionIds = predictionIds;
        _readOnlyPredictionIds = predictionIds.AsReadOnly();
        _predictionsUserData = predictionsUserData;
        _result = new MixtureReportWizardResult(reportLayout, predictionsUserData);
        _topLevelItems = new List<IWizardItem>();
        _predictionsWizardItems = new Dictionary<int, IEnumerable<IWizardItem>>();
    }

    public ClientWizardImports ClientImports
    {
        get { return _clientImports; }
    }

    public IEnumerable<IWizardItem> TopLevelItems
    {
        get { return _topLevelItems; }
    }

    public IReadOnlyList<ReportLayoutPredictionID> PredictionIds
    {
        get { return _readOnlyPredictionIds; }
    }

    public IReadOnlyDictionary<int, PredictionUserDataTB4> PredictionsUserData
    {
        get { return _predictionsUserData; }
    }

    /// <summary>
    /// Returns the first id whose PredictionId.Id equals objectId, or the default value when none
    /// matches.
    /// </summary>
    public ReportLayoutPredictionID GetPredictionId(int? objectId = null)
    {
        return _predictionIds.FirstOrDefault(pid => pid.PredictionId.Id == objectId);
    }

    public bool CanChangeTheLayout
    {
        get { return _result.CompositeReportLayout.CanAppendJustification; }
    }

    public WizardLayout CurrentLayout
    {
        get { return _result.CompositeReportLayout; }
    }

    public Dictionary<int, UserData> CurrentUserData
    {
        get { return _result.PredictionsUserData; }
    }

    /// <summary>
    /// Set the result to the provided one and rebuild the wizard from its layout
    /// </summary>
    /// <param name="reportLayout"></param>
    /// <param name="userData"></param>
    public void Reinitialize(WizardLayout reportLayout, UserData userData)
    {
        // The cast throws if the layout is not a SingleReportLayout.
        SingleReportLayout nLayout = (SingleReportLayout)reportLayout;

        MixtureCompositePredictionReportLayoutTB4 updatedCompositeLayout;
        // When the replaced layout is the default one it becomes the new default; otherwise the
        // current default is kept and the new layout is added to the single layouts.
        if (_result.CompositeReportLayout.Default.ObjectId == nLayout.ObjectId)
        {
            updatedCompositeLayout = new MixtureCompositePredictionReportLayoutTB4(nLayout);
        }
        else
        {
            updatedCompositeLayout =
                new MixtureCompositePredictionReportLayoutTB4(_result.CompositeReportLayout.Default as SingleReportLayout);
            updatedCompositeLayout.SingleLayouts.Add(nLayout);
        }

        // The filter on ObjectId keeps the old version of the replaced layout out, so it is not
        // listed next to the new one.
        updatedCompositeLayout.SingleLayouts.AddRange(_result.CompositeReportLayout.SingleReports
            .Where(l => l.ObjectId != nLayout.ObjectId));

        /* make a copy of the current userData dictionary and add the new user data to it */
        Dictionary<int, UserData> updatedUserData = new(_result.PredictionsUserData);
        // The indexer replaces the entry for that ObjectId, or adds it if missing, without
        // touching the current result's dictionary.
        updatedUserData[nLayout.ObjectId] = userData;

        // Entries whose user data is not a PredictionUserDataTB4 become null values in the new
        // result.
        _result = new MixtureReportWizardResult(updatedCompositeLayout,
            updatedUserData.ToDictionary(kvp => kvp.Key, kvp => kvp.Value as PredictionUserDataTB4));

        // All three collections must be emptied first, because AddReportItems only appends and
        // Dictionary.Add would throw on a key already present.
        Items.Clear();
        _topLevelItems.Clear();
        _predictionsWizardItems = new Dictionary<int, IEnumerable<IWizardItem>>();

        AddReportItems();
        /* Refresh the Dynamic layout item */
        var wizardItem = _predictionsWizardItems[nLayout.ObjectId]
            .FirstOrDefault(wi => wi is ReportDynamicLayoutWizardItem);
        Reinitialized(this, new ReinitializeWizardEventArgs(wizardItem));
    }

    /// <summary>
    /// The empty delegate lets Reinitialize raise the event without a null check when nobody
    /// subscribed.
    /// </summary>
    public event EventHandler<ReinitializeWizardEventArgs> Reinitialized = delegate { };

    public override MixtureReportWizardResult Result
    {
        get { return _result; }
    }

    public override string RegistryName
    {
        get { return Report4WizardRegistry.MixtureReportName; }
    }

    public override IChemicalList GetChemicalList()
    {
        return _chemicalList;
    }

    public override WizardImports GetMefImports()
    {
        return _clientImports;
    }

    public override ClientWizardImports GetClientMefImports()
    {
        return _clientImports;
    }

    public override WizardLayout GetWizardLayout()
    {
        return CurrentLayout;
    }

    public override void AddReportItems()
    {
        // The result is copied into a list so each entry can be addressed by index, and that index
        // is handed to its parent item.
        List<KeyValuePair<int, SingleReportWizardResult>> sr = _result.ToList();

        for (int predIndex = 0; predIndex < sr.Count; predIndex++)
        {
            /* First This is the parent item */
            ParentWizardItem parent = new ParentWizardItem(sr[predIndex].Value, predIndex);
            _topLevelItems.Add(parent);
            Items.Add(parent);

            // First throws InvalidOperationException when no prediction id matches the layout's
            // ObjectId.
            var predictionID = _predictionIds.First(pi => pi.PredictionId.Id == sr[predIndex].Value.ReportLayout.ObjectId);

            IEnumerable<IWizardItem> wizardItems = T4SingleLayoutWizardItems(sr[predIndex].Value.ReportLayout,
                    sr[predIndex].Value.UserData, predictionID);
            // The parent leads its group, so SetResult fills the parent before its children.
            List<IWizardItem> predictionWizardItems = new List<IWizardItem>(){parent};
            predictionWizardItems.AddRange(wizardItems);
            _predictionsWizardItems.Add(sr[predIndex].Key, predictionWizardItems);
        }
    }

    public override SetResultErrorReport? SetResult()
    {
        // For each prediction take the corresponding wizard items and pass the states of the UI on the result for the reports 
        foreach (KeyValuePair<int, IEnumerable<IWizardItem>> wizardItemKvp in _predictionsWizardItems)
        {
            foreach (IWizardItem wizardItem in wizardItemKvp.Value)
            {
                // Each item writes into the single result of its own key, and items before a
                // failing one have already written their state.
                string? error = wizardItem.FillWizardResult(_result[wizardItemKvp.Key]);

                if (!string.IsNullOrEmpty(error))
                {
                    // Stops at the first non-empty error, so later items are not filled.
                    return new SetResultErrorReport(wizardItem, error);
                }
            }
        }

        return null;
    }

    private IEnumerable<IWizardItem> T4SingleLayoutWizardItems(SingleReportLayout layout, UserData userData,
        ReportLayoutPredictionID predictionId, bool addBasicInfo = true)
    {
        List<IWizardItem> wizardItems = new List<IWizardItem>();

        // With addBasicInfo true the group starts with a layout item: a dynamic one when
        // justification can be appended, otherwise a plain one.
        if (addBasicInfo)
        {
            if (layout.CanAppendJustification)
            {
                wizardItems.Add(new ReportDynamicLayoutWizardItem(layout, userData, this,
                    predictionId, this, _clientImports.Client, _clientImports.DialogService));
            }
            else
            {
                wizardItems.Add(new ReportLayoutWizardItem(layout, this));
            }
        }

        foreach (WizardLayoutBaseSection section in layout.Sections)
        {
            // Sections of type DataMatrix.ChemicalsData get the analogue data item; every other
            // section gets a generic section item.
            if (section.Type == "DataMatrix.ChemicalsData")
            {
                wizardItems.Add(new DataForAnaloguesWizardItem(section, this));
            }
            else
            {
                wizardItems.Add(new ReportSectionWizardItem(section, this));
            }
        }

        // The items are appended to the wizard's list here as well as returned, so the caller must
        // not add them to Items again.
        Items.AddRange(wizardItems);
        return wizardItems;
    }

    System.Windows.Window RENDALOR.Toolbox.CS.Wizard.IWizardServices.OwnerWindow
    {
        get {return OwnerWindow;}
    }
}
