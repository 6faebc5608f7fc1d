/*
 * xUnit tests that pin down the behaviour of several Toolbox helpers, each test standing alone
 * with no shared state. They check how " >> "-separated profiler category paths are shortened or
 * filtered by level, and how a category node prints itself. They also check the identifier lists
 * that IUCLID search queries are built from, CAS check-digit validation, and the
 * implementation-count rule of module declarations.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using RENDALOR.SearchQuery.IUCLID;
using RENDALOR.SearchQuery.IUCLID.Identifiers;
using RENDALOR.SearchQuery.IUCLID.WEB;
using RENDALOR.Tools.IDNumbers;
using Toolbox.General.Helper;
using Toolbox.General.Objects.Profiling;
using Toolbox.General.System;
using Xunit;

namespace Toolbox.Tests.General
{
    /// <summary>Profiler category names, IUCLID search queries, CAS numbers and module declarations.</summary>
    public class ProfilingAndSearchTests
    {
        [Fact]
        public void LessInformativeHierarchy_KeepsTheShortestDistinctTail()
        {
            // The first two paths end in the same two levels and differ only at the top, while the
            // third path's last level appears nowhere else.
            var categories = new List<string>
            {
                "Protein binding >> Michael addition >> Quinones",
                "DNA binding >> Michael addition >> Quinones",
                "Protein binding >> Acylation >> Anhydrides",
            };
            // Each path maps to its shortest trailing run of levels that no other path ends with;
            // when only the full path is distinct, it stays whole.
            var expected = new Dictionary<string, string>
            {
                { categories[0], categories[0] }, // "Quinones" and "Michael addition >> Quinones" are both shared
                { categories[1], categories[1] },
                { categories[2], "Anhydrides" },
            };

            Assert.Equal(expected, HierarchicalProfilerCategoriesTools.RemoveLessInformativeHierarchy(categories));
            // For this input both helpers must produce the identical mapping.
            Assert.Equal(expected, HierarchicalProfilerCategoriesTools.PrepareLessInformativeHierarchyStrippedDown(categories));
        }

        [Fact]
        public void StripLevels_KeepsTheDeepestOrTheTopResults()
        {
            var results = new[] { "Protein binding", "Protein binding >> Michael addition", "DNA binding" };

            // Upper stripping drops "Protein binding" because a deeper result continues it; "DNA
            // binding" has no deeper result and survives.
            Assert.Equal(new[] { "Protein binding >> Michael addition", "DNA binding" },
                HierarchicalProfilerCategoriesTools.StripUpperLevelProfilingResults(results));
            // Lower stripping does the reverse, keeping the top result and dropping the deeper
            // "Protein binding >> Michael addition".
            Assert.Equal(new[] { "Protein binding", "DNA binding" }, HierarchicalProfilerCategoriesTools.StripLowerLevelProfilingResults(results));
            // "Aldehydes" starts with the text "Aldehyde" but is not a level below it, so both
            // survive; matching works on whole levels, not raw prefixes.
            Assert.Equal(new[] { "Aldehyde", "Aldehydes" }, HierarchicalProfilerCategoriesTools.StripLowerLevelProfilingResults(new[] { "Aldehyde", "Aldehydes" }));
        }

        [Fact]
        public void CategoryNode_WritesItsCategoryWithOrWithoutItsVersion()
        {
            // A single path yields exactly one child node, since Single throws on any other count.
            var node = (ProfilingCategoryNode)new ProfilingCategories(new[] { "Protein binding >> Acylation" }, null, Color.Red, Color.Gray).ChildList.Single();

            Assert.Equal("Protein binding >> Acylation", node.CategoryToString());
            // Passing true appends the node's version, here 3, in parentheses after the category.
            Assert.Equal("Protein binding >> Acylation (3)", node.CategoryToString(true));
        }

        [Fact]
        public void IUCLIDSearchCas_BuildsAQueryOnTheMainSubstance()
        {
            // The CAS number is given as an integer, its digits without dashes.
            SearchQueryIUCLID query = IUCLIDHelper.IUCLIDSearchCas(new[] { IUCLIDTargetSearch.DataSet }, new[] { IUCLIDEntitySearchIn.Constituent },
                new[] { SearchSubstanceType.Mono, SearchSubstanceType.UVCB }, 7732185);

            Assert.True(query.Substance.IsMainSubstance);
            // The identifiers must appear in this order: scope, search-in entities, substance
            // types, then the CAS number.
            Assert.Collection(query.Substance.SubstanceIdentifiers.Identifiers,
                e => Assert.Equal(new[] { IUCLIDTargetSearch.DataSet }, Assert.IsType<EntityIdentifier>(e).Entities),
                e => Assert.Equal(new[] { IUCLIDEntitySearchIn.Constituent }, Assert.IsType<SearchInIdentifier>(e).SearchIn),
                e => Assert.Equal(new[] { SearchSubstanceType.Mono, SearchSubstanceType.UVCB }, Assert.IsType<SubstanceTypeIdentifier>(e).SubstanceTypes),
                e => Assert.Equal(7732185, Assert.IsType<CasIdentifier>(e).Cas));
        }

        [Fact]
        public void IUCLIDSearchSimple_HoldsOnlyTheScopeAndTheTypes()
        {
            // The simple search carries no search-in entities and no CAS identifier, so only two
            // entries are expected.
            SearchQueryIUCLID query = IUCLIDHelper.IUCLIDSearchSimple(new[] { IUCLIDTargetSearch.RegistrationDossier }, new[] { SearchSubstanceType.Any });

            Assert.Collection(query.Substance.SubstanceIdentifiers.Identifiers,
                e => Assert.IsType<EntityIdentifier>(e),
                e => Assert.Equal(new[] { SearchSubstanceType.Any }, Assert.IsType<SubstanceTypeIdentifier>(e).SubstanceTypes));
        }

        // The check digit is the sum of the other digits, each times its place from the right, modulo 10
        [Theory]
        [InlineData("7732-18-5", true)] // 8*1 + 1*2 + 2*3 + 3*4 + 7*5 + 7*6 = 105 -> 5
        [InlineData("7732185", true)]   // the same number without dashes
        [InlineData("7732-18-4", false)]
        [InlineData("7732-1-85", false)]
        public void CasNumber_ChecksTheCheckDigit(string text, bool valid)
        {
            // "7732-18-4" fails because 105 modulo 10 is 5, while "7732-1-85" has valid digits but
            // a wrong dash layout.
            Assert.Equal(valid, CasNumber.IsValidCas(text));
        }

        /// <summary>
        /// A required module fails with several implementations unless multiple ones are allowed,
        /// and fails with none even when they are.
        /// </summary>
        [Theory]
        [InlineData(true, false, 2, false)]
        [InlineData(true, true, 0, false)]
        [InlineData(false, true, 3, true)] // an optional module may have many implementations
        public void ModuleDeclaration_SatisfiesItsImplementationCount(bool required, bool multiple, int found, bool expected)
        {
            // The constructor arguments are required, multiple and the module name, in that order.
            Assert.Equal(expected, new ToolboxClientModuleAttribute(required, multiple, "Module").Satisfies(found));
        }
    }
}
