/*
 * Static factories for every kind of substance search condition, each returning the concrete
 * identifier typed as the common base, so callers can collect mixed conditions in one list.
 * Single-value factories wrap their argument in a one-item list. The multi-value factories copy
 * the given sequence with ToList, so later changes to the caller's sequence do not alter the
 * condition. The numeric, text and concentration factories store their arguments as given, with no
 * validation.
 */
using System.Collections.Generic;
using System.Linq;
using RENDALOR.SearchQuery.IUCLID.Identifiers;
using RENDALOR.SearchQuery.IUCLID.WEB;

namespace RENDALOR.SearchQuery.IUCLID
{
    /// <summary>One condition of a substance search; the factories build each kind.</summary>
    public abstract class SearchElementBase
    {
        public static SearchElementBase GetEntity(IUCLIDTargetSearch entity)
        {
            return new EntityIdentifier { Entities = new List<IUCLIDTargetSearch> { entity } };
        }

        public static SearchElementBase GetMultiEntity(IEnumerable<IUCLIDTargetSearch> entities)
        {
            // ToList enumerates the sequence at once; a null sequence throws here, and an empty
            // one gives a condition with no entities.
            return new EntityIdentifier { Entities = entities.ToList() };
        }

        public static SearchElementBase GetIuclidSearchIn(IEnumerable<IUCLIDEntitySearchIn> searchIn)
        {
            return new SearchInIdentifier { SearchIn = searchIn.ToList() };
        }

        public static SearchElementBase GetSubstanceType(SearchSubstanceType type)
        {
            return new SubstanceTypeIdentifier { SubstanceTypes = new List<SearchSubstanceType> { type } };
        }

        public static SearchElementBase GetMultiSubstanceType(IEnumerable<SearchSubstanceType> types)
        {
            return new SubstanceTypeIdentifier { SubstanceTypes = types.ToList() };
        }

        /// <summary>
        /// The number is stored as given, digits only, and its check digit is not verified here.
        /// </summary>
        public static SearchElementBase GetCas(long cas)
        {
            return new CasIdentifier { Cas = cas };
        }

        public static SearchElementBase GetEC(long ec)
        {
            return new ECIdentifier { EC = ec };
        }

        public static SearchElementBase GetNames(IEnumerable<string> names)
        {
            return new NamesIdentifier { Names = names.ToList() };
        }

        /// <summary>
        /// The flag chooses a subfragment match over a whole-structure match; the SMILES text is
        /// not parsed at this point.
        /// </summary>
        public static SearchElementBase GetSmiles(string smiles, bool isSubfragmentSearch)
        {
            return new SmilesIdentifier { Smiles = smiles, IsSubfragmentSearch = isSubfragmentSearch };
        }

        /// <summary>
        /// A null bound is kept as null and so stays open; for example, a min of 10 with a null max
        /// accepts any concentration of at least 10.
        /// </summary>
        public static SearchElementBase GetTypicalConcentration(float? minValue, float? maxValue, string unit)
        {
            return new TypicalConcentrationIdentifier { MinValue = minValue, MaxValue = maxValue, Unit = unit };
        }

        /// <summary>
        /// Takes the same arguments as the typical-concentration factory and differs only in the
        /// concrete type it builds.
        /// </summary>
        public static SearchElementBase GetConcentrationRange(float? minValue, float? maxValue, string unit)
        {
            return new ConcentrationRangeIdentifier { MinValue = minValue, MaxValue = maxValue, Unit = unit };
        }
    }
}
