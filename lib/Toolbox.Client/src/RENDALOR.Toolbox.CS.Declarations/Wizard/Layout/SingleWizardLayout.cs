using System;
using System.Collections.Generic;
using System.Linq;
using RENDALOR.Toolbox.CS.Declarations.Wizard.Layout.Components.Sections;

namespace RENDALOR.Toolbox.CS.Declarations.Wizard.Layout
{
    /// <summary>
    /// A layout of sections: the sections in order, which of them are shown, and a section of options of the layout itself.
    /// </summary>
    public class SingleWizardLayout : WizardLayout
    {
        /// <summary>
        /// Gets or sets the id of the object the layout is for (the prediction of a prediction report).
        /// </summary>
        public int ObjectId { get; set; }

        /// <summary>
        /// Gets or sets the items of the layout as a whole (options that are not part of a section).
        /// </summary>
        public WizardLayoutBaseSection LayoutSection { get; set; } = new WizardLayoutBaseSection();

        public List<WizardLayoutBaseSection> Sections { get; set; } = new List<WizardLayoutBaseSection>();

        /// <summary>
        /// Gets or sets the guids of the sections that are shown.
        /// </summary>
        public List<Guid> VisibleSections { get; set; } = new List<Guid>();

        public override List<SingleWizardLayout> SingleLayouts => new List<SingleWizardLayout> { this };

        /// <summary>
        /// The shown sections, in order.
        /// </summary>
        public IEnumerable<WizardLayoutBaseSection> GetVisibleSections() => Sections.Where(s => VisibleSections.Contains(s.Guid));
    }
}
