using System.Collections.Generic;
using RENDALOR.Toolbox.CS.Declarations.Wizard.Layout.Components;
using RENDALOR.Toolbox.CS.Declarations.Wizard.Layout.Components.SectionItemElements;

namespace RENDALOR.Toolbox.CS.Declarations.Reporting.Layout.Components.SectionItem
{
    /// <summary>
    /// The summary of a category report: paragraphs that the user completes with choices and texts.
    /// </summary>
    public class ReportLayoutCategorySummaryTextSectionItem : WizardLayoutSectionItem
    {
        public List<OptionalTextParagraph> TextParagraphs { get; set; } = new List<OptionalTextParagraph>();
    }
}
