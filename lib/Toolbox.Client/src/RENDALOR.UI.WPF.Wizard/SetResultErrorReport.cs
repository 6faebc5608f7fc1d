using RENDALOR.UI.WPF.Wizard.Interfaces;

namespace RENDALOR.UI.WPF.Wizard
{
    /// <summary>
    /// Why the result of a wizard could not be made: the item that refused it and its message.
    /// </summary>
    public class SetResultErrorReport
    {
        public SetResultErrorReport(IWizardItem item, string error)
        {
            Item = item;
            Error = error;
        }

        public IWizardItem Item { get; }

        public string Error { get; }
    }
}
