/*
 * Translates the English wording of information items and two-tier selection items in place, using
 * resource keys passed to Lang.ResourceManager.Translate. A category or domain is swapped whole
 * when it equals a key of LocalizedInfoItemCategories exactly. A name or caption has each listed
 * phrase it contains replaced by its translation. Both public entry points share these two tables:
 * one works on the item inside an InfoItemRef, the other on each element of a list.
 */
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.Wizard.InfoItems;
using RENDALOR.Localization;
using System.Collections.Generic;
using Toolbox.General.Reporting;
using Toolbox.Infrastructure.TTSC;
using Toolbox.Modules.Report.Properties;

namespace Toolbox.Modules.Report.Wizard.Localization
{
    public class InfoItemLocalization
    {
        /// <summary>
        /// Phrases searched for inside captions and names, mapped to resource keys. Replace matches
        /// case exactly, which is why the user-provided text and image phrases appear in both
        /// capitalised and lower-case form.
        /// </summary>
        public static Dictionary<string, string> LocalizedInfoItemCaptions = new Dictionary<string, string>
        {
            {"Endpoint data variation", "InfoItem.EndpointDataVar"},
            {"Parameter variation", "InfoItem.ParameterVar"},
            {"Chemical profile", "InfoItem.ChemicalProfile" },
            {"Mechanistic similarity", "InfoItem.MechanisticSimilarity" },
            {"Table with calculated structural similarity", "InfoItem.StructuralSimilarityTable" },
            {"selected", "InfoItem.Selected" },
            {"Table with profiling results for", "InfoItem.ProfilingResultsTable" },
            {"Table of category members", "InfoItem.CategoryMembersTable" },
            {"Target substance", "InfoItem.TargetSubstance" },
            {"text provided by user", "InfoItem.UserProvidedText" },
            {"image provided by user", "InfoItem.UserProvidedImage" },
            { "Image provided by user", "InfoItem.UserProvidedImageNew" },
            { "Text provided by user", "InfoItem.UserProvidedTextNew"},
            { "Table with profiling similarity accounting for metabolism", "InfoItem.MetabolismSimilarity"}
        };

        /// <summary>
        /// Whole category or domain values mapped to resource keys. Lookups use the default
        /// case-sensitive comparer, so "category" would not match "Category".
        /// </summary>
        public static Dictionary<string, string> LocalizedInfoItemCategories = new Dictionary<string, string>
        {
            {"Category", "InfoItemDomain.Category"},
            {"Input", "InfoItemDomain.Input"},
            {"External content", "InfoItemDomain.External"}
        };

        /// <summary>
        /// Translates the domain first and then the caption of the item's InfoItem, changing it in
        /// place.
        /// </summary>
        public static void LocalizeInfoItems(InfoItemRef item)
        {
            LocalizeCategory(item.InfoItem);
            LocalizeCaption(item.InfoItem);
        }

        private static void LocalizeCategory(IInformationItem informationItem)
        {
            // Domain must not be null, since ContainsKey throws on a null key. Values not in the
            // table are left untouched, so a domain that is already translated is normally not
            // translated again.
            if (LocalizedInfoItemCategories.ContainsKey(informationItem.Domain))
            {
                informationItem.Domain = Lang.ResourceManager.Translate(LocalizedInfoItemCategories[informationItem.Domain]);
            }
        }

        private static void LocalizeCaption(IInformationItem informationItem)
        {
            // Replacements build on each other: each later key is searched for in the caption as
            // already changed by earlier ones. For example, in "Table of category members" that
            // phrase is swapped for the translation of InfoItem.CategoryMembersTable, and the
            // remaining keys are then tested against the translated text.
            foreach (KeyValuePair<string, string> item in LocalizedInfoItemCaptions)
            {
                if (informationItem.Caption.Contains(item.Key, System.StringComparison.InvariantCultureIgnoreCase))
                {
                    informationItem.Caption = informationItem.Caption.Replace(item.Key, Lang.ResourceManager.Translate(item.Value));
                }
            }
        }

        /// <summary>
        /// Applies the same category and name translation to each list element in place; an empty
        /// list does nothing.
        /// </summary>
        public static void LocalizeInfoItems<T>(List<T> items) where T : ITwoTierSelectionItem
        {
            foreach (T item in items)
            {
                LocalizeCategory(item);
                LocalizeCaption(item);
            }
        }

        private static void LocalizeCategory<T>(T item) where T : ITwoTierSelectionItem
        {
            // Same exact-match rule as for domains, and Category must not be null.
            if (LocalizedInfoItemCategories.ContainsKey(item.Category))
            {
                item.Category = Lang.ResourceManager.Translate(LocalizedInfoItemCategories[item.Category]);
            }
        }

        private static void LocalizeCaption<T>(T item) where T : ITwoTierSelectionItem
        {
            foreach (KeyValuePair<string, string> infoItemCaption in LocalizedInfoItemCaptions)
            {
                if (item.Name.Contains(infoItemCaption.Key, System.StringComparison.InvariantCultureIgnoreCase))
                {
                    item.Name = item.Name.Replace(infoItemCaption.Key, Lang.ResourceManager.Translate(infoItemCaption.Value));
                }
            }
        }
    }
}
