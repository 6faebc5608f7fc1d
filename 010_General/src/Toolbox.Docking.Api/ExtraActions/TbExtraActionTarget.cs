using System;

namespace Toolbox.Docking.Api.ExtraActions
{
    /// <summary>
    /// Where an extra action can be invoked from.
    /// </summary>
    [Flags]
    public enum TbExtraActionTarget
    {
        NonSpecific = 0,
        ChemEntry = 0x1,
        ToolboxObject = 0x2
    }
}
