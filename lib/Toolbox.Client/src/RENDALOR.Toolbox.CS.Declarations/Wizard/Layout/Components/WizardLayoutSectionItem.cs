using RENDALOR.Toolbox.CS.Declarations.Reporting.Layout.Components;

namespace RENDALOR.Toolbox.CS.Declarations.Wizard.Layout.Components
{
    /// <summary>
    /// An item of a section of a wizard layout: something the user sets or reviews.
    /// </summary>
    public abstract class WizardLayoutSectionItem
    {
        public ReportLayoutSectionItemType Type { get; set; }

        /// <summary>
        /// Gets or sets the id of the object of the layout the item belongs to (<see cref="SingleWizardLayout.ObjectId"/>).
        /// </summary>
        public int ObjectId { get; set; }

        public string Caption { get; set; }

        public string HintText { get; set; }
    }
}
