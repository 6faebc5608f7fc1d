/*
 * A named node of the color legend that holds child entries, which may be single items or further
 * groups, so a legend can nest to any depth.
 */
using System.Collections.Generic;

namespace Toolbox.Modules.Input.Dialogs.ColorLeged
{
    public class ColorLegendGroup : IColorLegendItem
    {
        public ColorLegendGroup(string name)
        {
            Items = new List<IColorLegendItem>();
            Name = name;
        }

        public void Add(IColorLegendItem item)
        {
            Items.Add(item);
        }

        public string Name { get; }
        public bool IsSection { get; set; }
        public List<IColorLegendItem> Items { get; }
    }
}
