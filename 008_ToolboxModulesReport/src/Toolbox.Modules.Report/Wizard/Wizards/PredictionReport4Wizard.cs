/*
 * Runs a report wizard for a single prediction, handing the base the layout together with the
 * prediction id and user data whose id equals the layout's ObjectId. It also keeps the full list
 * of prediction ids and the whole user data map for callers that need every prediction. It picks
 * the chemical list from the current UI state.
 */
using System.Collections.Generic;
using System.Linq;
using Toolbox.Client.Declarations;
using Toolbox.Client.Declarations.Helpers;
using Toolbox.Client.Declarations.Report;
using Toolbox.General.Objects.Qsars;
using Toolbox.General.UserData;
using Toolbox.Modules.Report.Wizard.Items;
using Toolbox.Modules.Report.Wizard.Registry;
using Toolbox.Modules.Report.Wizard.Wizards.Interfaces;
using Toolbox.UI.WPF.Controls.Wizard;
using Toolbox.UI.WPF.Controls.Wizard.Wizards.Interfaces;
using RENDALOR.Toolbox.CS.Declarations.Reporting.Layout;
using RENDALOR.Toolbox.CS.Declarations.Reporting.Layout.Prediction;
using RENDALOR.Toolbox.CS.Declarations.Wizard.Layout;
using RENDALOR.Toolbox.CS.Wizard;
using RENDALOR.UI.WPF.Wizard;
using RENDALOR.UI.WPF.Wizard.Interfaces;
using Toolbox.Modules.Report.Wizard.Wizards.Abstraction;

namespace Toolbox.Modules.Report.Wizard.Wizards;

public class PredictionReport4Wizard : SingleDynamicLayoutReportWizard, IPredictionWizard
{
    private readonly string _registryName;

    /// <summary>
    /// If no id or user data matches the layout's ObjectId, the base receives null for that
    /// argument.
    /// </summary>
    public PredictionReport4Wizard(System.Windows.Window ownerWindow, PredictionReportLayoutTB4 reportLayout,
        Dictionary<int, PredictionUserDataTB4> predictionsUserData, ClientWizardImports clientImports,
        IEnumerable<ReportLayoutPredictionID> predictionIds, OnWizardFinishAction onFinishAction)
        : base(ownerWindow, reportLayout, predictionIds.FirstOrDefault(p => p.PredictionId.Id == reportLayout.ObjectId),
            predictionsUserData.GetValueOrDefault(reportLayout.ObjectId), clientImports, onFinishAction)
    {
        _registryName = Report4WizardRegistry.Report4PredictionName;
        // ToList copies the ids, so later changes to the caller's sequence do not reach
        // PredictionIds.
        PredictionIds = predictionIds.ToList();
        PredictionsUserData = predictionsUserData;
    }

    /// <summary>
    /// Full List of ReportLayoutId the current wizard result is comprised of.
    /// </summary>
    public IReadOnlyList<ReportLayoutPredictionID> PredictionIds { get; private set; }

    public IReadOnlyDictionary<int, PredictionUserDataTB4> PredictionsUserData { get; private set; }

    public override string RegistryName
    {
        get { return _registryName; }
    }

    /// <summary>
    /// Return the predictionId of the current wizard result.
    /// </summary>
    /// <returns></returns>
    public ReportLayoutPredictionID GetPredictionId(int? objectId = null)
    {
        return _predictionId!;
    }

    public override IChemicalList? GetChemicalList()
    {
        ToolboxUiState uiState = ClientImports.UiStateService.GetCurrentState();

        /* Get a gap-filling state list of the current prediction Id */
        IGapFillingStateList? gfList = ChemListHelper.AllListInTree(uiState.Document, true).Where(l => l is IGapFillingStateList).Cast<IGapFillingStateList>().
            FirstOrDefault(l => l.StateInformation.PredictionId == _predictionId!.PredictionId.Id);

        return gfList ?? uiState.List;
    }

    public override WizardLayout GetWizardLayout()
    {
        return CurrentLayout;
    }

        System.Windows.Window RENDALOR.Toolbox.CS.Wizard.IWizardServices.OwnerWindow
        {
            get {return OwnerWindow;}
        }
}
