/*
 * Turns a group type into the display text that the grouping options use both as group names and
 * when comparing names.
 */
using Toolbox.Infrastructure.Properties;

namespace Toolbox.Infrastructure.TTSC.PredefinedMasterViewStates.Subcategorization
{
    public static class GroupTypeExtensions
    {
        public static string ToLocalizedString(this GroupTypes groupType)
        {
            switch (groupType)
            {
                case GroupTypes.Primary:
                    return "Primary grouping";
                case GroupTypes.Secondary:
                    return "Secondary grouping";
                case GroupTypes.Unclassified:
                    return "Unclassified";
                default:
                    // Any enum value without its own case falls back to the enum member's name.
                    return groupType.ToString();
            }
        }
    }
}
