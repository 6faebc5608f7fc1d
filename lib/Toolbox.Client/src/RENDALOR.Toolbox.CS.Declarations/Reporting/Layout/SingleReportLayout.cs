using RENDALOR.Toolbox.CS.Declarations.Wizard.Layout;

namespace RENDALOR.Toolbox.CS.Declarations.Reporting.Layout
{
    /// <summary>
    /// The layout of one report: its sections and the options of the document
    /// </summary>
    public class SingleReportLayout : SingleWizardLayout
    {
        public string Caption { get; set; }

        /// <summary>
        /// What the report is about (e.g. the predicted endpoint)
        /// </summary>
        public string Details { get; set; }

        /// <summary>
        /// Whether a justification document may be appended to the report
        /// </summary>
        public bool CanAppendJustification { get; set; }

        public bool IsDocumentPasswordRemoved { get; set; }

        /// <summary>
        /// Why the document is not protected by a password
        /// </summary>
        public string DocumentPasswordRemovedExplanation { get; set; }

        /// <summary>
        /// Whether fields left empty are left out of the report
        /// </summary>
        public bool AreEmptyFieldsRemoved { get; set; }
    }
}
