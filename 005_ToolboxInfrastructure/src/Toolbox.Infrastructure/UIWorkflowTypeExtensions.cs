/*
 * Maps a UIWorkflowType to display text by looking up a per-value key in the localization resource
 * manager.
 */
using RENDALOR.Localization;

namespace Toolbox.Infrastructure
{
    public static class UIWorkflowTypeExtensions
    {
        public static string GetLocalizedString(this UIWorkflowType enumValue)
        {
            switch (enumValue)
            {
                case UIWorkflowType.Default:
                    return Toolbox.Infrastructure.Properties.Lang.ResourceManager.Translate("UIWorkflowType.Default");
                case UIWorkflowType.KeepDocumentTreeVisible:
                    return Toolbox.Infrastructure.Properties.Lang.ResourceManager.Translate("UIWorkflowType.KeepDocumentTreeVisible");
                case UIWorkflowType.Simplified:
                    return Toolbox.Infrastructure.Properties.Lang.ResourceManager.Translate("UIWorkflowType.Simplified");
                // Values without a case here get the enum's own name, untranslated, instead of a
                // resource lookup, so a new enum member shows its identifier until a case is
                // added.
                default:
                    return enumValue.ToString();
            }
        }
    }
}
