/*
 * Adds justification conversion to the report layout wizard item. When the layout can append a
 * justification, ConvertToJustificationLayout sends the chemical's identifiers, the current layout
 * and the chosen justification type to the client as a session action. It then reinitialises the
 * owning wizard with the returned layout and the user data stored at construction. The chemical
 * identifiers come from the prediction id passed to the constructor. The explicit IWizardItem
 * members forward to the base class's GroupName and FillWizardResult.
 */
using System.Threading.Tasks;
using RENDALOR.Localization;
using RENDALOR.Toolbox.CS.Declarations.Reporting.Layout;
using RENDALOR.Toolbox.CS.Declarations.Reporting.Layout.Prediction;
using RENDALOR.Toolbox.CS.Declarations.Reporting.RAAF;
using RENDALOR.Toolbox.CS.Declarations.Session;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.RAAF;
using RENDALOR.Toolbox.CS.Declarations.Target;
using RENDALOR.Toolbox.CS.Declarations.Wizard;
using RENDALOR.Toolbox.CS.Declarations.Wizard.Layout;
using RENDALOR.Toolbox.CS.Declarations.Wizard.Layout.Components.Sections;
using RENDALOR.Toolbox.CS.Wizard;
using RENDALOR.Toolbox.CS.Wizard.Items;
using RENDALOR.UI.WPF.Wizard.Interfaces;
using Toolbox.Client.Declarations;
using Toolbox.Client.Declarations.Report;
using Toolbox.Client.Declarations.Services;
using Toolbox.General.Objects.Qsars;
using Toolbox.Infrastructure.Services;
using Toolbox.Modules.Report.Wizard.Wizards;
using Toolbox.Modules.Report.Wizard.Wizards.Interfaces;
using Toolbox.UI.WPF.Controls.Wizard.Wizards.Interfaces;

namespace Toolbox.Modules.Report.Wizard.Items
{
    public class ReportDynamicLayoutWizardItem : ReportLayoutWizardItem, IWizardLayoutItem, IWizardItem
    {
        #region Constructors

        public ReportDynamicLayoutWizardItem(SingleReportLayout reportLayout, UserData userData, IWizardServices services, ReportLayoutPredictionID predictionId, IDynamicLayoutWizard wizard, IToolboxClient client, IDialogService dialogService) : base(reportLayout, services)
        {
            this.wizard = wizard;
            this.client = client;
            this.userData = userData;
            this.predictionId = predictionId;
            DialogService = dialogService;
        }

        #endregion

        #region Public Methods

        public async Task ConvertToJustificationLayout(JustificationDocumentType justificationType)
        {
            // When the layout cannot append a justification, the task completes without doing
            // anything. Callers that need to know whether a conversion happened should check
            // CanConvertToJustificationLayout first.
            if (CanConvertToJustificationLayout)
            {
                // The ChemicalId is built from the prediction's document, list and chemical ids.
                // Because of the as-cast, a layout that is not a PredictionReportLayoutTB4 is
                // passed as null.
                UpdateJustificationDocReportLayoutAPIParameters parameters = new UpdateJustificationDocReportLayoutAPIParameters(new ChemicalId(predictionId.Chemical.Document.Id, predictionId.Chemical.List.Id, predictionId.Chemical.Id), _reportLayout as PredictionReportLayoutTB4, justificationType);
                var result = await client.ExecuteSessionActionAsync<UpdateJustificationDocReportLayoutAPIParameters, UpdateJustificationDocReportLayoutAPIResult>(
                                       Properties.Lang.ResourceManager.Translate("Action.ConvertingJustificationLayout"), predictionId.Chemical.Document, predictionId.Chemical.List,
                                       parameters);
                // The wizard is rebuilt from the layout in the session result, with the same user
                // data this item was created with.
                wizard.Reinitialize(result.ResultLayout, userData);
            }
        }

        public readonly IDialogService DialogService;
        #endregion

        #region Read-Only Properties

        /// <summary>
        /// Read from the current layout each time, so the value follows whatever layout the base
        /// item holds.
        /// </summary>
        public bool CanConvertToJustificationLayout => _reportLayout.CanAppendJustification;
        #endregion

        #region Non-Public Fields
        private IToolboxClient client;
        private IDynamicLayoutWizard wizard;
        private readonly ReportLayoutPredictionID predictionId;
        private readonly UserData userData;
        #endregion
        /// <summary>
        /// Explicit implementations route interface calls to the base class members of the same
        /// names.
        /// </summary>
        string IWizardItem.GroupName => this.GroupName;

        string IWizardItem.FillWizardResult(object wizardResult)
        {
            return this.FillWizardResult(wizardResult);
        }
    }
}
