/*
 * Server-side variant of the module attribute that adds nothing and hands its arguments, including
 * the display name, to the base.
 */
using Toolbox.General.Attributes;

namespace Toolbox.General.System
{
    public sealed class ToolboxServerModuleAttribute : ToolboxModuleAttribute
    {
        public ToolboxServerModuleAttribute(bool required, bool allowMultipleImlementations, string displayName) :
            base(required, allowMultipleImlementations, displayName)
        {
        }
    }
}
