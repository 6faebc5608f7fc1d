/*
 * Maps IUCLID id types to display texts and back, and maps sub-source texts to the lists of types
 * they target. Static fields initialize in textual order, so the combined texts are built from the
 * single-type texts above them, and the lookup tables are then built from those texts. ToText
 * turns one type, or a sequence joined by '/', into text. For Dossier and Substance this yields
 * "Dossiers/Substances", the key that GetSubSourceTargets(string) accepts. DisplayName appends a
 * source's target scope, in that text form, to its name.
 */
using System.Collections.Generic;
using System.Linq;

namespace Toolbox.General.IUCLID
{
    public static class IUCLIDIdAsSubsource
    {
        public static string DBTypeDossiers = "Dossiers";
        public static string DBTypeSubstances = "Substances";
        public static string DBTypeReferenceSubstances = "Reference substances";
        /// <summary>
        /// Testmaterials is a const, so it already has its value here even though it is declared
        /// further down.
        /// </summary>
        public static string DBTypeTestMaterial = Testmaterials;

        /// <summary>
        /// Evaluates to "Dossiers/Substances", the same text as the DossierSubstances const.
        /// </summary>
        public static string DBTypeDossiersAndSubstances = IUCLIDIdAsSubsource.DBTypeDossiers + "/" + IUCLIDIdAsSubsource.DBTypeSubstances;
        public static string DBTypeDossiersSubstancesAndTestMaterials = IUCLIDIdAsSubsource.DBTypeDossiers + "/" + IUCLIDIdAsSubsource.DBTypeSubstances + "/" + IUCLIDIdAsSubsource.DBTypeTestMaterial;


        /// <summary>
        /// The keys are the text values at type initialization; assigning the public string fields
        /// later does not change these keys.
        /// </summary>
        private static readonly Dictionary<string, List<IUCLIDIdType>> _textToTypes = new Dictionary<string, List<IUCLIDIdType>>
        {
            { DBTypeDossiersSubstancesAndTestMaterials, new List<IUCLIDIdType> { IUCLIDIdType.Dossier, IUCLIDIdType.Substance, IUCLIDIdType.Testmaterial } },
            { DBTypeDossiersAndSubstances, new List<IUCLIDIdType> { IUCLIDIdType.Dossier, IUCLIDIdType.Substance } },
            { DBTypeTestMaterial, new List<IUCLIDIdType> { IUCLIDIdType.Testmaterial } }
        };

        /// <summary>
        /// Only two sub-sources are exposed through Subsources; the three-type combination is
        /// accepted by GetSubSourceTargets(string) but not listed.
        /// </summary>
        private static readonly Dictionary<string, List<IUCLIDIdType>> _subsources = new Dictionary<string, List<IUCLIDIdType>>
        {
            { DBTypeDossiersAndSubstances, new List<IUCLIDIdType> { IUCLIDIdType.Dossier, IUCLIDIdType.Substance } },
            { DBTypeTestMaterial, new List<IUCLIDIdType> { IUCLIDIdType.Testmaterial } }
        };

        public const string DossierSubstances = "Dossiers/Substances";
        public const string Testmaterials = "Test materials";

        private static readonly Dictionary<IUCLIDIdType, string> _typeToString = new Dictionary<IUCLIDIdType, string>
        {
            {IUCLIDIdType.Dossier, DBTypeDossiers },
            { IUCLIDIdType.Substance, DBTypeSubstances },
            { IUCLIDIdType.ReferenceSubstance, DBTypeReferenceSubstances },
            { IUCLIDIdType.Testmaterial, DBTypeTestMaterial }
        };

        /// <summary>
        /// Must stay below _typeToString, because static initializers run top to bottom and this
        /// inverts that table, e.g. "Substances" maps to Substance.
        /// </summary>
        private static readonly Dictionary<string, IUCLIDIdType> _stringToType = _typeToString.ToDictionary(kv => kv.Value, kv => kv.Key);
        public static string ToText(this IUCLIDIdType type)
        {
            // Throws KeyNotFoundException for any type value other than the four mapped.
            return _typeToString[type];
        }

        public static string ToText(this IEnumerable<IUCLIDIdType> types)
        {
            // For example, [Dossier, Substance, Testmaterial] gives "Dossiers/Substances/Test
            // materials"; an empty sequence gives an empty string.
            return string.Join('/', types.Select(x => ToText(x)));
        }

        public static bool IsDefault<T>(this T value) where T : struct
        {
            // Boxes the value and compares it with default(T), e.g. zero for an enum.
            return value.Equals(default(T));
        }

        public static List<IUCLIDIdType> GetSubSourceTargets(string subSources)
        {
            // The list returned is the one stored in the table, not a copy; a null text throws
            // ArgumentNullException.
            if (_textToTypes.TryGetValue(subSources, out var res))
                return res;
            // Unknown texts give a fresh empty list instead of failing.
            return new List<IUCLIDIdType>();
        }

        public static List<IUCLIDIdType> GetSubSourceTargets(IEnumerable<string> subSources)
        {
            // Each entry must be a single type text such as "Substances"; a combined text like
            // "Dossiers/Substances" throws KeyNotFoundException.
            return subSources.Select(s => _stringToType[s]).ToList();
        }


        public static IEnumerable<string> Subsources => _subsources.Keys;

        public static string DisplayName(this Toolbox.General.Substance.ISubstanceSourceEntity source)
        {
            // An empty scope shows the bare name; otherwise, for example, "Name
            // (Dossiers/Substances)".
            if(!source.TargetEntityScope.Any())
                return source.Name;
            return source.Name + " (" + source.TargetEntityScope.ToText() + ")";
        }
    }


}
