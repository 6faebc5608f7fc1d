using System;
using System.Collections.Generic;
using System.Linq;
using RENDALOR.Tools.Utilities;

namespace Toolbox.General.Helper
{
    /// <summary>Taxonomy-related helpers.</summary>
    public static partial class TaxonomyHelper
    {
        /// <summary>
        /// Insert names to list, which contains such names (eg. metadata names of an endpoint summary) 
        /// cluding hierarchy as taxonomy ranks.
        /// Insertion is made on such a place that keeps the hierarchy.</summary>
        /// <param name="namesOrdered">List of names including hierarchy as taxonomy ranks.</param>
        /// <param name="namesToAppend">Names to be inserted to the list.</param>
        public static void AppendMetadataNamesKeepingTheTaxonomyOrder(List<string> namesOrdered, IEnumerable<string> namesToAppend)
        {
            // get taxonomy metadata names
            var existTaxNames = ExtractTaxonomy(namesOrdered);              // taxonomy exists in orig

            // ordered dictionary is used to preserve naming order and for fast searching by order and also by name
            var existTaxOrdered = new OrderedDictionary<int, string>();     // taxonomy exists in orig
            
            // compose taxonomy for search according the taxonomy order! (preserve naming order and the order itself)
            foreach (var exName in existTaxNames)
            {
                existTaxOrdered.Add(GetRankOrder(exName), exName);
            }

            // iterator through the lowest rank downwards
            foreach (var nsName in namesToAppend)
            {
                // no taxonomy element?
                if (!IsTaxonomyRank(nsName))
                {
                    // Names that are not ranks go to the end and never shift existing entries.
                    namesOrdered.Add(nsName);
                    continue;
                }

                // Insert methodical
                var insName = nsName;
                int insNameOrder = GetRankOrder(insName);

                // Is tax. name by order in ordered dict accessible
                if (existTaxOrdered.Keys.Any(o => o > insNameOrder))
                {
                    // take the nearest higher taxonomy rank existing order 
                    var exName = existTaxOrdered.Where(o => o.Key > insNameOrder).OrderBy(o => o.Key).First().Value;
                    var exNameIdx = namesOrdered.IndexOf(exName);
                    namesOrdered.Insert(exNameIdx, insName);
                }
                else
                {
                    // No existing rank has a higher order, so the rank goes to the end, after any
                    // non-rank names added so far.
                    namesOrdered.Add(insName);
                }
                // add to order dict. keyed by order
                existTaxOrdered.Add(insNameOrder, insName);
            }
        }
        
        /// <summary>Combines two taxonomies so that all of their levels are kept. The
        /// order of the levels is corrected automatically according the order at the
        /// <see cref="ToolboxConsts.ToolboxTaxonomyRanks"/>.
        /// </summary>
        /// <param name="ranks1">First taxonomy ranks sequence.</param>
        /// <param name="ranks2">Second taxonomy ranks sequence.</param>
        /// <returns>List of taxonomy ranks from both sequences with correct order.</returns>
        /// <remarks>If the method is called with empty sequences as both input parameters, the return
        /// value is an empty list. However, if one sequence is not empty and the other one is, then 
        /// the output is a list containing sorted the rank steps of the non-empty sequence.</remarks>
        public static List<String> MergeTaxonomies(IEnumerable<String> ranks1, IEnumerable<String> ranks2)
        {
            // The set drops names present in both inputs. With the default comparer, names
            // differing only in case are both kept.
            var ranksHash = new HashSet<String>(ranks1);
            foreach(var rank in ranks2)
            {
                ranksHash.Add(rank);
            }
            // Input order does not matter; the result follows the reference rank list.
            return OrderTaxonomy(ranksHash);
        }

        /// <summary>Returns correcly ordered sequence of taxonomy ranks so that
        /// the lower taxonomy ranks preceede those with higher elements according
        /// the <see cref="ToolboxConsts.ToolboxTaxonomyRanks"/>.</summary>
        /// <param name="ranks">The taxonomy ranks to be ordered.</param>
        /// <returns>Ordered list of taxonomy ranks.</returns>
        public static List<String> OrderTaxonomy(IEnumerable<String> ranks)
        {
            var refOrder = ToolboxConsts.ToolboxTaxonomyRanks.ToList();
            // Names missing from the reference list get index -1 and sort first. OrderBy is
            // stable, so names with the same index keep their input order. The match here is
            // case-sensitive.
            return ranks.OrderBy(refOrder.IndexOf).ToList();
        }

        /// <summary>Gets the toolbox taxonomy rank availabilitz order of name.</summary>
        /// <param name="rank">The rank.</param>
        /// <returns>Rank order in <see cref="ToolboxConsts.ToolboxTaxonomyRanks"/>.</returns>
        public static int GetRankOrder(string rank)
        {
            // The lookup ignores case.
            return ToolboxConsts.ToolboxTaxonomyRanks.IndexOfItem(rank, StringComparer.InvariantCultureIgnoreCase);
        }

        /// <summary>Checks whether <paramref name="metadataName"/> comes from 
        /// <see cref="ToolboxConsts.ToolboxTaxonomyRanks"/>.</summary>
        /// <param name="metadataName">Input metadata name.</param>
        /// <returns>True if is, false otherwise.</returns>
        public static bool IsTaxonomyRank(string metadataName)
        {
            return ToolboxConsts.ToolboxTaxonomyRanks.Contains(metadataName);
        }
    }
}
