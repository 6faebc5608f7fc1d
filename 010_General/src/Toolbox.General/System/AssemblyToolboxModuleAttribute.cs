/*
 * Marks an assembly with a parameterless attribute that carries no data.
 */
using System;

namespace Toolbox.General.System
{
    [AttributeUsage(AttributeTargets.Assembly)]
    public class AssemblyToolboxModuleAttribute : Attribute
    {
        public AssemblyToolboxModuleAttribute()
        {
        }
    }
}
