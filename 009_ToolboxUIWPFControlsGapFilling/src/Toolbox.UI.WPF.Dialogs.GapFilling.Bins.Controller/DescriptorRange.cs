using RENDALOR.UoM.Interfaces;

namespace Toolbox.UI.WPF.Dialogs.GapFilling.Bins.Controller
{
    /// <summary>
    /// The range of the values of a descriptor (or of the endpoint) to put into bins, in its unit.
    /// </summary>
    public class DescriptorRange
    {
        public DescriptorRange(string caption, IUnitInfo unit, double minimum, double maximum)
        {
            Caption = caption;
            Unit = unit;
            Minimum = minimum;
            Maximum = maximum;
        }

        public string Caption { get; }

        public IUnitInfo Unit { get; }

        public double Minimum { get; }

        public double Maximum { get; }
    }
}
