namespace Toolbox.UI.WPF.Controls.Wizard.Wizards
{
    /// <summary>
    /// A layout (with its data) kept by a <see cref="LayoutCache.WizardLayoutCache"/> under a key.
    /// </summary>
    public abstract class BaseLayoutCacheResult
    {
        public string Key { get; protected set; }
    }
}
