using System.Collections.Generic;

namespace RENDALOR.UI.WPF.Wizard.Interfaces
{
    /// <summary>
    /// A wizard whose items are grouped under top-level items: each top-level item is followed by its own items.
    /// </summary>
    public interface ITwoTierWizard : IWizard
    {
        IEnumerable<IWizardItem> TopLevelItems { get; }
    }
}
