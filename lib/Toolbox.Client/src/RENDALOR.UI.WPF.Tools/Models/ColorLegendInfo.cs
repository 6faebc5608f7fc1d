using System.Windows.Media;

namespace RENDALOR.UI.WPF.Tools.Models
{
    /// <summary>
    /// A legend entry that names a colour.
    /// </summary>
    public class ColorLegendInfo : LegendInfo
    {
        public ColorLegendInfo(string text, Color color)
            : base(text)
        {
            Color = color;
        }

        public Color Color { get; }
    }
}
