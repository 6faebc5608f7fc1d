/*
 * Client-side variant of the module attribute that adds nothing and passes its arguments unchanged
 * to the base.
 */
using Toolbox.General.Attributes;

namespace Toolbox.General.System
{
    public sealed class ToolboxClientModuleAttribute : ToolboxModuleAttribute
    {
        public ToolboxClientModuleAttribute(bool required, bool allowMultipleImlementations, string moduleName) :
            base(required, allowMultipleImlementations, moduleName)
        {
        }
    }
}
