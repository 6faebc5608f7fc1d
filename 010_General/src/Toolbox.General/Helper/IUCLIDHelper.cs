/*
 * Builds IUCLID search queries without running them. Each public method turns one criterion
 * (entity, SMILES, names, CAS, EC, substance type or concentration) into a search element through
 * a SearchElementBase factory and passes it down a chain of private IUCLIDSearch overloads. The
 * substance-type overload puts a multi substance-type element before the criterion, and skips the
 * criterion if it is null. The list overload then adds the scope and searchIn elements when they
 * are not null, followed by the given elements in order. The identifiers end up in a
 * StructuralIdentifiers set, wrapped first in a SearchSubstance and then in a SearchQueryIUCLID.
 */
using System.Collections.Generic;
using RENDALOR.SearchQuery.IUCLID;
using RENDALOR.SearchQuery.IUCLID.Identifiers;
using RENDALOR.SearchQuery.IUCLID.WEB;


namespace Toolbox.General.Helper
{
    /// <summary>
    /// Utility class for IUCLID search query creation.
    /// </summary>
    public static class IUCLIDHelper
    {

        #region IUCLID

        /// <summary>
        ///  Search entity by identified
        /// </summary>
        public static SearchQueryIUCLID IUCLIDSearchEntity(IEnumerable<IUCLIDTargetSearch> scope, IEnumerable<IUCLIDEntitySearchIn> searchIn, IEnumerable<SearchSubstanceType> substanceTypes, IUCLIDTargetSearch entity)
        {
            // The entity becomes its own element, separate from the multi-entity element built
            // from scope.
            var elementEntity = SearchElementBase.GetEntity(entity);
            return IUCLIDSearch(scope, searchIn, substanceTypes, elementEntity);
        }

        public static SearchQueryIUCLID IUCLIDSearchSubstanceType(IEnumerable<IUCLIDTargetSearch> scope, IEnumerable<IUCLIDEntitySearchIn> searchIn, SearchSubstanceType type)
        {
            // This goes through the single-element overload, so no multi substance-type element is
            // added; the query holds only scope, searchIn and this one substance type.
            var elementSubstanceType = SearchElementBase.GetSubstanceType(type);
            return IUCLIDSearch(scope, searchIn, elementSubstanceType);
        }

        /// <summary>
        /// Search smile on IUCLID
        /// </summary>
        public static SearchQueryIUCLID IUCLIDSearchSmiles(IEnumerable<IUCLIDTargetSearch> scope, IEnumerable<IUCLIDEntitySearchIn> searchIn, IEnumerable<SearchSubstanceType> substanceTypes, string smiles, bool isSubfragmentSearch)
        {
            var elementSmiles = SearchElementBase.GetSmiles(smiles, isSubfragmentSearch);
            return IUCLIDSearch(scope, searchIn, substanceTypes, elementSmiles);
        }
        
        /// <summary>
        /// Return simplify 
        /// </summary>
        public static SearchQueryIUCLID IUCLIDSearchSimple(IEnumerable<IUCLIDTargetSearch> scope, IEnumerable<SearchSubstanceType> substanceTypes)
        {
            // With searchIn and the criterion both null, the query holds only the scope element,
            // if scope is given, and the substance-type element.
            return IUCLIDSearch(scope, null, substanceTypes, null);
        }

        /// <summary>
        /// Return search query for the names.
        /// </summary>
        public static SearchQueryIUCLID IUCLIDSearchNames(IEnumerable<IUCLIDTargetSearch> scope, IEnumerable<IUCLIDEntitySearchIn> searchIn, IEnumerable<SearchSubstanceType> substanceTypes, IEnumerable<string> names)
        {
            var elementNames = SearchElementBase.GetNames(names);
            return IUCLIDSearch(scope, searchIn, substanceTypes, elementNames);
        } 

        /// <summary>
        /// Return search query according cas-number.
        /// </summary>
        public static SearchQueryIUCLID IUCLIDSearchCas(IEnumerable<IUCLIDTargetSearch> scope, IEnumerable<IUCLIDEntitySearchIn> searchIn, IEnumerable<SearchSubstanceType> substanceTypes, long cas)
        {
            var elementCas = SearchElementBase.GetCas(cas);
            return IUCLIDSearch(scope, searchIn, substanceTypes, elementCas);
        }

        /// <summary>
        /// Search according to the EC number.
        /// </summary>
        public static SearchQueryIUCLID IUCLIDSearchEC(IEnumerable<IUCLIDTargetSearch> scope, IEnumerable<IUCLIDEntitySearchIn> searchIn, IEnumerable<SearchSubstanceType> substanceTypes, long ec)
        {
            var elementEc = SearchElementBase.GetEC(ec);
            return IUCLIDSearch(scope, searchIn, substanceTypes, elementEc);
        }

        /// <summary>
        /// Search according to the typical concentration.
        /// </summary>
        public static SearchQueryIUCLID IUCLIDSearchTypicalConcentration(IEnumerable<IUCLIDTargetSearch> scope, IEnumerable<IUCLIDEntitySearchIn> searchIn, IEnumerable<SearchSubstanceType> substanceTypes, float? minValue, float? maxValue, string unit)
        {
            // Nullable bounds and the unit go to the factory unchanged.
            var elementRange = SearchElementBase.GetTypicalConcentration(minValue, maxValue, unit);
            return IUCLIDSearch(scope, searchIn, substanceTypes, elementRange);
        }
        
        /// <summary>
        /// Search according to the concentration range.
        /// </summary>
        public static SearchQueryIUCLID IUCLIDSearchConcentrationRange(IEnumerable<IUCLIDTargetSearch> scope, IEnumerable<IUCLIDEntitySearchIn> searchIn, IEnumerable<SearchSubstanceType> substanceTypes, float? minValue, float? maxValue, string unit)
        {
            var elementRange = SearchElementBase.GetConcentrationRange(minValue, maxValue, unit);
            return IUCLIDSearch(scope, searchIn, substanceTypes, elementRange);
        }
        
        /// <summary>
        /// Identifier order is scope, then searchIn, then the elements as given; a null scope or
        /// searchIn is skipped, but elements itself is enumerated and must not be null.
        /// </summary>
        private static SearchQueryIUCLID IUCLIDSearch(IEnumerable<IUCLIDTargetSearch> scope, IEnumerable<IUCLIDEntitySearchIn> searchIn, IEnumerable<SearchElementBase> elements)
        {
            var substanceIdentifiers = new StructuralIdentifiers();

            if (scope != null)
            {
                substanceIdentifiers.Identifiers.Add(SearchElementBase.GetMultiEntity(scope));
            }

            if (searchIn != null)
            {
                substanceIdentifiers.Identifiers.Add(SearchElementBase.GetIuclidSearchIn(searchIn));
            }
            
            foreach (var element in elements)
            {
                substanceIdentifiers.Identifiers.Add(element);
            }
            
            var substance = new SearchSubstance(true) 
            {  
                SubstanceIdentifiers = substanceIdentifiers
            };

            var query = new SearchQueryIUCLID(substance);

            return query;
        }

        /// <summary>
        /// Wraps the one element in an array for the list overload and adds no substance-type
        /// element.
        /// </summary>
        private static SearchQueryIUCLID IUCLIDSearch(IEnumerable<IUCLIDTargetSearch> scope, IEnumerable<IUCLIDEntitySearchIn> searchIn, SearchElementBase element)
        {
            return IUCLIDSearch(scope, searchIn, new SearchElementBase[] { element });
        }

        private static SearchQueryIUCLID IUCLIDSearch(IEnumerable<IUCLIDTargetSearch> scope, IEnumerable<IUCLIDEntitySearchIn> searchIn, IEnumerable<SearchSubstanceType> substanceTypes, SearchElementBase element)
        {
            // The substance-type element always comes before the criterion, so for IUCLIDSearchCas
            // the order is scope, searchIn, types, CAS.
            var substanceType = SearchElementBase.GetMultiSubstanceType(substanceTypes);
            var set = new List<SearchElementBase>() { substanceType };

            // A null element, as IUCLIDSearchSimple passes, is left out instead of being added.
            if (element != null)
            {
                set.Add(element);
            }

            return IUCLIDSearch(scope, searchIn, set);
        }

        #endregion
    }
}
