/*
 * Thrown by ModuleScanner when a module's implementation count does not satisfy its attribute.
 */
using System;

namespace Toolbox.General.System
{
    [Serializable]
    public sealed class ToolboxModuleInitExeption : Exception
    {
        public ToolboxModuleInitExeption(string message) : base(message)
        { }
    }
}
