/*
 * Contract for the prediction report wizard. It combines the report wizard, the wizard services
 * and the dynamic layout contracts, and adds access to prediction ids and to prediction user data
 * keyed by int.
 */
using System.Collections.Generic;
using Toolbox.Client.Declarations;
using Toolbox.Client.Declarations.Report;
using Toolbox.General.UserData;

namespace Toolbox.Modules.Report.Wizard.Wizards.Interfaces
{
    /// <summary>
    /// Interface which contains methods used in prediction report wizard.
    /// </summary>
    public interface IPredictionWizard : IReportWizard, Toolbox.UI.WPF.Controls.Wizard.Wizards.Interfaces.IClientWizardServices, RENDALOR.Toolbox.CS.Wizard.IWizardServices, IDynamicLayoutWizard
    {
        IReadOnlyList<ReportLayoutPredictionID> PredictionIds { get; }

        IReadOnlyDictionary<int, PredictionUserDataTB4> PredictionsUserData { get; }

        ReportLayoutPredictionID GetPredictionId(int? objectId = null);
    }
}
