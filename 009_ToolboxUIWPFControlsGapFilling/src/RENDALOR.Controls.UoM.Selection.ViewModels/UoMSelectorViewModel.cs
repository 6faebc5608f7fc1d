using RENDALOR.UoM.Interfaces;

namespace RENDALOR.Controls.UoM.Selection.ViewModels
{
    /// <summary>
    /// The unit chosen in a unit selector.
    /// </summary>
    public class UoMSelectorViewModel
    {
        public IUnitInfo SelectedUnit { get; set; }
    }
}
