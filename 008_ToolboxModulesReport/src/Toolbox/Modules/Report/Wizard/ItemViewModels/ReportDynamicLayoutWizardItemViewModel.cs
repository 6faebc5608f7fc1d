/*
 * Lets the user turn a dynamic report layout into a justification layout of a chosen document
 * type, and hands each change of type to the wizard item for conversion. The constructor fills
 * both fields directly from the current scenario, so building the view model starts no conversion.
 * Later, switching the checkbox off resets the type to Base, and any real change of type starts
 * the item's conversion.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using RENDALOR.Toolbox.CS.Declarations.Reporting.RAAF;
using Toolbox.Client.Declarations.Report;
using Toolbox.Modules.Report.Wizard.Items;

namespace Toolbox.Modules.Report.Wizard.ItemViewModels
{
    public class ReportDynamicLayoutWizardItemViewModel : ReportLayoutWizardItemViewModel
    {
        #region Constructors

        public ReportDynamicLayoutWizardItemViewModel(ReportDynamicLayoutWizardItem wizardItem,
            bool canAddRaafJustification, JustificationDocumentType currentRaafScenario,
            Action moveItemUp, Func<bool> canMoveItemUp,
            Action moveItemDown, Func<bool> canMoveItemDown)
            : base(wizardItem, moveItemUp, canMoveItemUp, moveItemDown, canMoveItemDown)
        {
            // Base is never offered, and read-across types are offered only when
            // canAddRaafJustification is true.
            PossibleJustificationTypes = Enum.GetValues(typeof(JustificationDocumentType)).Cast<JustificationDocumentType>()
                .Where(type => type != JustificationDocumentType.Base &&
                             (canAddRaafJustification || !type.IsReadAcrossJustification())).ToList();
            selectedJustificationType = currentRaafScenario;
            // A scenario of Base starts with the checkbox off, and any other scenario starts with
            // it on.
            convertToJustificationLayout = currentRaafScenario != JustificationDocumentType.Base;
        }

        #endregion

        #region Read-Write Properties

        public bool ConvertToJustificationLayout
        {
            get => convertToJustificationLayout;
            set
            {
                convertToJustificationLayout = value;
                if (!value)
                {
                    // Goes through the property setter, so switching off also converts the layout
                    // back to Base, unless Base is already selected.
                    SelectedJustificationType = JustificationDocumentType.Base;
                }
                OnPropertyChanged();
            }
        }

        public JustificationDocumentType SelectedJustificationType
        {
            get => selectedJustificationType;
            set
            {
                // Assigning the type that is already selected returns early, so no conversion is
                // started.
                if (selectedJustificationType == value)
                    return;

                selectedJustificationType = value;
                OnJustificationDocumentTypeChanged();
            }
        }

        #endregion

        #region Read-Only Properties

        public IEnumerable<JustificationDocumentType> PossibleJustificationTypes { get; set; }

        #endregion

        #region Non-Public Methods

        private void OnJustificationDocumentTypeChanged()
        {
            // Runs on the thread pool and is not awaited, so the setter returns before the
            // conversion finishes; the cast relies on WizardItem being the dynamic item given to
            // the constructor.
            Task.Run(async () => await ((ReportDynamicLayoutWizardItem)WizardItem).ConvertToJustificationLayout(SelectedJustificationType));
        }

        #endregion
        #region Non-Public Fields

        private JustificationDocumentType selectedJustificationType;

        private bool convertToJustificationLayout;
        #endregion
    }
}
