/*
 * Formats that gap-filling views can be exported to.
 */
namespace Toolbox.Infrastructure.Generic
{
    public enum GapFillingExportTargets
    {
        PDF,
        PNG,
        SVG
    }
}
