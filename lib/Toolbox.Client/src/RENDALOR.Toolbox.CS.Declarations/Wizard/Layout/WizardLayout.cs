using System.Collections.Generic;

namespace RENDALOR.Toolbox.CS.Declarations.Wizard.Layout
{
    /// <summary>
    /// The layout of a wizard: one or more single layouts, each a list of sections that the wizard shows as its items.
    /// </summary>
    public abstract class WizardLayout
    {
        public abstract List<SingleWizardLayout> SingleLayouts { get; }
    }
}
