/*
 * Marks module methods that ModuleScanner invokes, with no arguments, after loading.
 */
using System;

namespace Toolbox.General.System
{
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class ToolboxServiceAttribute : Attribute
    {
        public ToolboxServiceAttribute()
        {

        }
    }
}
