using RENDALOR.Toolbox.CS.Declarations.Wizard.Layout;

namespace RENDALOR.Toolbox.CS.Declarations.Reporting.Layout
{
    /// <summary>
    /// The layout of one report: its sections and the options of the document.
    /// </summary>
    public class SingleReportLayout : SingleWizardLayout
    {
        public string Caption { get; set; }

        /// <summary>
        /// Gets or sets what the report is about (e.g. the predicted endpoint).
        /// </summary>
        public string Details { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether a justification document may be appended to the report.
        /// </summary>
        public bool CanAppendJustification { get; set; }

        public bool IsDocumentPasswordRemoved { get; set; }

        /// <summary>
        /// Gets or sets why the document is not protected by a password.
        /// </summary>
        public string DocumentPasswordRemovedExplanation { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether fields left empty are left out of the report.
        /// </summary>
        public bool AreEmptyFieldsRemoved { get; set; }
    }
}
