/*
 * Describes a selectable entry with a category, a name, the chosen sub-source, an attached
 * ToolboxObjectInfo and a read-only explicit options string.
 */
using RENDALOR.Toolbox.CS.Declarations.ToolboxObjectsMetadata;

namespace Toolbox.Infrastructure.TTSC
{
    public interface ITwoTierSelectionItem
    {
        string Category { get; set; }

        string Name { get; set; }


        //choice or objects/options
        string SelectedSubSource { get; set; }

        ToolboxObjectInfo ToolboxObject { get; set; }

        string ExplicitOptions { get; }
    }
}
