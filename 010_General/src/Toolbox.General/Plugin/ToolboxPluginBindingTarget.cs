/*
 * Bit flags for where a plugin binds; NonSpecific is zero, and HasFlag with zero always returns
 * true.
 */
using System;

namespace Toolbox.General.Plugin
{
    [Flags]
    [Serializable]
    public enum ToolboxPluginBindingTarget
    {
        NonSpecific = 0,
        EndpointTree = 0x1,
        ChemList = 0x2,
        ChemEntry = 0x4,
        ToolboxObject = 0x8
    }
}
