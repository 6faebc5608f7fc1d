/*
 * Declares an interface that exposes only a read-only string Name.
 */
namespace Toolbox.Modules.Input.Dialogs.ColorLeged
{
    public interface IColorLegendItem { string Name { get; } }
}
