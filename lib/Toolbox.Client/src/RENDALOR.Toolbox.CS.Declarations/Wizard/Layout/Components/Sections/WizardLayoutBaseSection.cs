using System;
using System.Collections.Generic;
using System.Linq;
using RENDALOR.Toolbox.CS.Declarations.Reporting.Layout.Components;

namespace RENDALOR.Toolbox.CS.Declarations.Wizard.Layout.Components.Sections
{
    /// <summary>
    /// A section of a wizard layout: one item of the wizard, with its section items.
    /// </summary>
    public class WizardLayoutBaseSection
    {
        public Guid Guid { get; set; } = Guid.NewGuid();

        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the kind of the section (e.g. "DataMatrix.ChemicalsData").
        /// </summary>
        public string Type { get; set; }

        /// <summary>
        /// Gets or sets the group the section is listed under.
        /// </summary>
        public string GroupName { get; set; }

        public string HintText { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the section is required (a required section cannot be left out of the report).
        /// </summary>
        public bool IsRequired { get; set; }

        public List<WizardLayoutSectionItem> SectionItems { get; set; } = new List<WizardLayoutSectionItem>();

        /// <summary>
        /// An item of the section that belongs to the object, or null.
        /// </summary>
        public WizardLayoutSectionItem GetSectionItem(int objectId)
        {
            return SectionItems.FirstOrDefault(i => i.ObjectId == objectId);
        }

        /// <summary>
        /// The item of the section of the given type (and caption, unless empty), or null.
        /// </summary>
        public WizardLayoutSectionItem GetSectionItem(ReportLayoutSectionItemType type, string caption)
        {
            return SectionItems.FirstOrDefault(i => i.Type == type && (string.IsNullOrEmpty(caption) || i.Caption == caption));
        }
    }
}
