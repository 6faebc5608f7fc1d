/*
 * A single legend entry that pairs a name and description with a solid brush built from the given
 * color.
 */
using System.Windows.Media;

namespace Toolbox.Modules.Input.Dialogs.ColorLeged
{
    public class ColorLegendItem : IColorLegendItem
    {
        public ColorLegendItem(string name, Color color, string descr)
        {
            Name = name;
            Description = descr;

            Background = new SolidColorBrush(color);
            // Freezing makes the brush read-only, so WPF can share it across threads and skip
            // tracking changes to it.
            Background.Freeze();

        }
        public string Name { get; }
        public SolidColorBrush Background { get; }

        public string Description { get; }
    }
}
