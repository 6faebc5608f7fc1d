/*
 * A group within a ribbon tab that adds plain or drop-down buttons built from item descriptors.
 */
using System.Collections.Generic;

namespace Toolbox.Infrastructure.Ribbon
{
    public interface IRibbonGroup
    {
        IRibbonTab RibbonTab { get; }

        void AddButton(RibbonItemDescriptor descriptor);

        void AddDropDownButton(RibbonItemDescriptor descriptor, List<RibbonItemDescriptor> dropDownList);
    }
}
