namespace Toolbox.Modules.Report.Wizard.Controls.Elements
{
    public partial class TwoTierInformationItemWrapper
    {
        /// <summary>
        /// The information item as an item of a two-tier selection: listed under its domain by its caption.
        /// </summary>
        public TwoTierInformationItemWrapper(InformationItemWrapper infoItemWrapper, bool isSelected)
            : base(infoItemWrapper.InfoItemR.InfoItem.Domain, infoItemWrapper.Caption, null, isSelected)
        {
            // Kept so a selected entry can be mapped back to its InfoItemRef.
            InfoItemWrapper = infoItemWrapper;
        }
    }
}
