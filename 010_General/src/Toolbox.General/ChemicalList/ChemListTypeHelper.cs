/*
 * Answers what a chemical list of a given ChemListType may do, using extension methods that are
 * each a single switch. Eleven of them name every enum member except MakeOrphan and end in a
 * default that throws ArgumentOutOfRangeException, so MakeOrphan or any out-of-range cast throws
 * there. CanSetDifferentTarget is the only switch that names MakeOrphan.
 * ChemicalListTypeToGatherDataType and ListTypeTargetIsMultiplied fall back to a fixed value
 * instead of throwing. A new enum member therefore has to be added to every throwing switch.
 * DocumentTypeFromStereoMode maps the other way, from a StereoMode to a document list type.
 */
using System;

namespace Toolbox.General.ChemicalList
{
    public static class ChemListTypeHelper
    {
       /// <summary>
       /// Picks how data is gathered for a list of this kind. The three component-list kinds
       /// (MixtureList, Metabolites, Tautomers) and MixtureItem give BySmiles. Every other value
       /// gives BySubstance.
       /// </summary>
       public static Data.SubstanceMode ChemicalListTypeToGatherDataType(this ChemListType chemListType)
        {
            switch(chemListType)
            {
                case ChemListType.MixtureList:
                case ChemListType.Metabolites:
                case ChemListType.Tautomers:
                case ChemListType.MixtureItem:
                {
                    return Toolbox.General.Data.SubstanceMode.BySmiles;
                }

                // Because this is a default rather than a throw, MakeOrphan, LabelList, any newly
                // added member and any out-of-range cast all quietly get BySubstance.
                default:
                {
                    return Toolbox.General.Data.SubstanceMode.BySubstance;
                }
            }
        }

        /// <summary>
        /// Not an extension method; it turns a StereoMode into a document list type. AccountStereo
        /// gives Document25D, IgnoreStereo gives Document2D and TautomericSet gives
        /// DocumentTautoSet. AsItIs has no document type and throws ArgumentOutOfRangeException. So
        /// does default(StereoMode), which is 0 and names no member.
        /// </summary>
        public static ChemListType DocumentTypeFromStereoMode(StereoMode stereoMode)
        {
            switch(stereoMode)
            {
                case StereoMode.AccountStereo:
                {
                    return ChemListType.Document25D;
                }

                case StereoMode.IgnoreStereo:
                {
                    return ChemListType.Document2D;
                }

                case StereoMode.TautomericSet:
                {
                    return ChemListType.DocumentTautoSet;
                }

                default: throw new ArgumentOutOfRangeException("stereoMode", stereoMode, null);
            }
        }

        /// <summary>
        /// True only for MixtureList, Metabolites and Tautomers. GatherDataForTarget returns the
        /// exact opposite for every member the two switches name, so both case lists have to be
        /// edited together to keep that pairing.
        /// </summary>
        public static bool ListContainsComponentsLists(this ChemListType listType)
        {
            switch(listType)
            {
                case ChemListType.MixtureList:
                case ChemListType.Metabolites:
                case ChemListType.Tautomers:
                {
                    return true;
                }

                // MixtureItem falls on the false side here, although
                // ChemicalListTypeToGatherDataType groups it with the three kinds above for
                // BySmiles.
                case ChemListType.DummyList:
                case ChemListType.WorkList:
                case ChemListType.Document2D:
                case ChemListType.Document25D:
                case ChemListType.DocumentTautoSet:
                case ChemListType.Database:
                case ChemListType.MetaboliteDatabase:
                case ChemListType.Inventory:
                case ChemListType.File:
                case ChemListType.SearchByCas:
                case ChemListType.SearchByStructure:
                case ChemListType.SearchBySmart:
                case ChemListType.SearchByName:
                case ChemListType.SearchQueryTool:
                case ChemListType.SearchBySubstance:
                case ChemListType.UserSelection:
                case ChemListType.WorkflowRootList:
                case ChemListType.ListMerge:
                case ChemListType.Cluster:
                case ChemListType.GapFilling:
                case ChemListType.GapFillSubCategory:
                case ChemListType.GapFillSubCategoryMetabo:
                case ChemListType.GapFillDataFilter:
                case ChemListType.TrainingSet:
                case ChemListType.TestSet:
                case ChemListType.AdditionalList:
                case ChemListType.MixtureItem:
                case ChemListType.Category:
                case ChemListType.SubCategory:
                case ChemListType.SubCategoryMetabo:
                case ChemListType.CustomCategory:
                case ChemListType.LabelList:
                {
                    return false;
                }

                // MakeOrphan is not named above, so it reaches this default and throws, like any
                // integer cast to ChemListType outside the declared members. The same holds in
                // each later switch that ends this way.
                default: throw new ArgumentOutOfRangeException("listType", listType, null);
            }
        }

        /// <summary>
        /// Only Tautomers returns true. MixtureList, Metabolites and the default branch all return
        /// false, so MakeOrphan and out-of-range values return false without throwing.
        /// </summary>
        public static bool ListTypeTargetIsMultiplied(this ChemListType listType)
        {
            switch(listType)
            {
                case ChemListType.Tautomers:
                {
                    return true;
                }

                case ChemListType.MixtureList:
                {
                    return false;
                }

                case ChemListType.Metabolites:
                {
                    return false;
                }

                // This default also catches any member added to the enum later, which then
                // silently counts as not multiplied.
                default:
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// False for Document2D, Document25D, the three component-list kinds, Category, SubCategory
        /// and LabelList, and true for the other 27 named members. DocumentTautoSet and
        /// SubCategoryMetabo are on the true side, unlike the other two document kinds and
        /// SubCategory. MakeOrphan throws.
        /// </summary>
        public static bool CanBeMultipliedByTarget(this ChemListType listType)
        {
            switch(listType)
            {
                case ChemListType.Document2D:
                case ChemListType.Document25D:
                case ChemListType.MixtureList:
                case ChemListType.Metabolites:
                case ChemListType.Tautomers:
                case ChemListType.Category:
                case ChemListType.SubCategory:
                case ChemListType.LabelList:
                {
                    return false;
                }

                case ChemListType.DummyList:
                case ChemListType.WorkList:
                case ChemListType.DocumentTautoSet:
                case ChemListType.Database:
                case ChemListType.MetaboliteDatabase:
                case ChemListType.Inventory:
                case ChemListType.File:
                case ChemListType.SearchByCas:
                case ChemListType.SearchByStructure:
                case ChemListType.SearchBySmart:
                case ChemListType.SearchByName:
                case ChemListType.SearchQueryTool:
                case ChemListType.SearchBySubstance:
                case ChemListType.UserSelection:
                case ChemListType.WorkflowRootList:
                case ChemListType.ListMerge:
                case ChemListType.Cluster:
                case ChemListType.GapFilling:
                case ChemListType.GapFillSubCategory:
                case ChemListType.GapFillSubCategoryMetabo:
                case ChemListType.GapFillDataFilter:
                case ChemListType.TrainingSet:
                case ChemListType.TestSet:
                case ChemListType.AdditionalList:
                case ChemListType.MixtureItem:
                case ChemListType.SubCategoryMetabo:
                case ChemListType.CustomCategory:
                {
                    return true;
                }

                default: throw new ArgumentOutOfRangeException("listType", listType, null);
            }
        }

        /// <summary>
        /// False for all three document kinds, the four gap-filling kinds that IsGapFillingList
        /// reports, and LabelList. Every other named member returns true, including the
        /// component-list kinds and MixtureItem. MakeOrphan throws.
        /// </summary>
        public static bool CanGatherData(this ChemListType listType)
        {
            switch(listType)
            {
                case ChemListType.Document2D:
                case ChemListType.Document25D:
                case ChemListType.DocumentTautoSet:
                case ChemListType.GapFilling:
                case ChemListType.GapFillSubCategory:
                case ChemListType.GapFillSubCategoryMetabo:
                case ChemListType.GapFillDataFilter:
                case ChemListType.LabelList:
                {
                    return false;
                }

                case ChemListType.DummyList:
                case ChemListType.WorkList:
                case ChemListType.Database:
                case ChemListType.MetaboliteDatabase:
                case ChemListType.Inventory:
                case ChemListType.File:
                case ChemListType.SearchByCas:
                case ChemListType.SearchByStructure:
                case ChemListType.SearchBySmart:
                case ChemListType.SearchByName:
                case ChemListType.SearchQueryTool:
                case ChemListType.SearchBySubstance:
                case ChemListType.UserSelection:
                case ChemListType.WorkflowRootList:
                case ChemListType.ListMerge:
                case ChemListType.Cluster:
                case ChemListType.TrainingSet:
                case ChemListType.TestSet:
                case ChemListType.AdditionalList:
                case ChemListType.MixtureList:
                case ChemListType.Metabolites:
                case ChemListType.Tautomers:
                case ChemListType.MixtureItem:
                case ChemListType.Category:
                case ChemListType.SubCategory:
                case ChemListType.SubCategoryMetabo:
                case ChemListType.CustomCategory:
                {
                    return true;
                }

                default: throw new ArgumentOutOfRangeException("listType", listType, null);
            }
        }

        /// <summary>
        /// True for 14 members: the three document kinds, File, the six search kinds,
        /// UserSelection, WorkflowRootList, MixtureItem and LabelList. False for the other 21 named
        /// members, including Category, SubCategory and CustomCategory. MakeOrphan throws.
        /// </summary>
        public static bool CanDefineGroup(this ChemListType listType)
        {
            switch(listType)
            {
                case ChemListType.Document2D:
                case ChemListType.Document25D:
                case ChemListType.DocumentTautoSet:
                case ChemListType.File:
                case ChemListType.SearchByCas:
                case ChemListType.SearchByStructure:
                case ChemListType.SearchBySmart:
                case ChemListType.SearchByName:
                case ChemListType.SearchQueryTool:
                case ChemListType.SearchBySubstance:
                case ChemListType.UserSelection:
                case ChemListType.WorkflowRootList:
                case ChemListType.MixtureItem:
                case ChemListType.LabelList:
                {
                    return true;
                }

                case ChemListType.DummyList:
                case ChemListType.WorkList:
                case ChemListType.Database:
                case ChemListType.MetaboliteDatabase:
                case ChemListType.Inventory:
                case ChemListType.ListMerge:
                case ChemListType.Cluster:
                case ChemListType.GapFilling:
                case ChemListType.GapFillSubCategory:
                case ChemListType.GapFillSubCategoryMetabo:
                case ChemListType.GapFillDataFilter:
                case ChemListType.TrainingSet:
                case ChemListType.TestSet:
                case ChemListType.AdditionalList:
                case ChemListType.MixtureList:
                case ChemListType.Metabolites:
                case ChemListType.Tautomers:
                case ChemListType.Category:
                case ChemListType.SubCategory:
                case ChemListType.SubCategoryMetabo:
                case ChemListType.CustomCategory:
                {
                    return false;
                }

                default: throw new ArgumentOutOfRangeException("listType", listType, null);
            }
        }

        /// <summary>
        /// The only check with a second input. The four gap-filling kinds return whatever
        /// byProfiler holds, MixtureList and Tautomers always return false, and every other named
        /// member returns true. Example: GapFillDataFilter with byProfiler = true gives true, and
        /// with false gives false; Metabolites gives true either way. With byProfiler = false, the
        /// result equals CanDeleteWithoutData for every declared member, and both throw for
        /// MakeOrphan.
        /// </summary>
        public static bool CanDoSubcategorization(this ChemListType listType, bool byProfiler)
        {
            switch(listType)
            {
                case ChemListType.DummyList:
                case ChemListType.WorkList:
                case ChemListType.Document2D:
                case ChemListType.Document25D:
                case ChemListType.DocumentTautoSet:
                case ChemListType.Database:
                case ChemListType.MetaboliteDatabase:
                case ChemListType.Inventory:
                case ChemListType.File:
                case ChemListType.SearchByCas:
                case ChemListType.SearchByStructure:
                case ChemListType.SearchBySmart:
                case ChemListType.SearchByName:
                case ChemListType.SearchQueryTool:
                case ChemListType.SearchBySubstance:
                case ChemListType.UserSelection:
                case ChemListType.WorkflowRootList:
                case ChemListType.ListMerge:
                case ChemListType.Cluster:
                case ChemListType.TrainingSet:
                case ChemListType.TestSet:
                case ChemListType.AdditionalList:
                case ChemListType.Metabolites:
                case ChemListType.MixtureItem:
                case ChemListType.Category:
                case ChemListType.SubCategory:
                case ChemListType.SubCategoryMetabo:
                case ChemListType.CustomCategory:
                case ChemListType.LabelList:
                {
                    return true;
                }

                // These four kinds are exactly the ones IsGapFillingList returns true for; only
                // here does the caller's flag decide the answer.
                case ChemListType.GapFilling:
                case ChemListType.GapFillSubCategory:
                case ChemListType.GapFillSubCategoryMetabo:
                case ChemListType.GapFillDataFilter:
                {
                    return byProfiler;
                }

                case ChemListType.MixtureList:
                case ChemListType.Tautomers:
                {
                    return false;
                }

                default: throw new ArgumentOutOfRangeException("listType", listType, null);
            }
        }

        /// <summary>
        /// The same true set as CanDoSubcategorization minus Metabolites. The gap-filling kinds are
        /// a fixed false here, with no profiler flag. So the false cases are the four gap-filling
        /// kinds, MixtureList, Metabolites and Tautomers.
        /// </summary>
        public static bool CanDoClustering(this ChemListType listType)
        {
            switch(listType)
            {
                case ChemListType.DummyList:
                case ChemListType.WorkList:
                case ChemListType.Document2D:
                case ChemListType.Document25D:
                case ChemListType.DocumentTautoSet:
                case ChemListType.Database:
                case ChemListType.MetaboliteDatabase:
                case ChemListType.Inventory:
                case ChemListType.File:
                case ChemListType.SearchByCas:
                case ChemListType.SearchByStructure:
                case ChemListType.SearchBySmart:
                case ChemListType.SearchByName:
                case ChemListType.SearchQueryTool:
                case ChemListType.SearchBySubstance:
                case ChemListType.UserSelection:
                case ChemListType.WorkflowRootList:
                case ChemListType.ListMerge:
                case ChemListType.Cluster:
                case ChemListType.TrainingSet:
                case ChemListType.TestSet:
                case ChemListType.AdditionalList:
                case ChemListType.MixtureItem:
                case ChemListType.Category:
                case ChemListType.SubCategory:
                case ChemListType.SubCategoryMetabo:
                case ChemListType.CustomCategory:
                case ChemListType.LabelList:
                {
                    return true;
                }

                case ChemListType.GapFilling:
                case ChemListType.GapFillSubCategory:
                case ChemListType.GapFillSubCategoryMetabo:
                case ChemListType.GapFillDataFilter:
                case ChemListType.MixtureList:
                case ChemListType.Metabolites:
                case ChemListType.Tautomers:
                {
                    return false;
                }

                default: throw new ArgumentOutOfRangeException("listType", listType, null);
            }
        }

        /// <summary>
        /// False for the four gap-filling kinds, MixtureList and Tautomers, and true for every
        /// other named member. Metabolites is true here but false in CanDoClustering.
        /// </summary>
        public static bool CanDeleteWithoutData(this ChemListType listType)
        {
            switch(listType)
            {
                case ChemListType.DummyList:
                case ChemListType.WorkList:
                case ChemListType.Document2D:
                case ChemListType.Document25D:
                case ChemListType.DocumentTautoSet:
                case ChemListType.Database:
                case ChemListType.MetaboliteDatabase:
                case ChemListType.Inventory:
                case ChemListType.File:
                case ChemListType.SearchByCas:
                case ChemListType.SearchByStructure:
                case ChemListType.SearchBySmart:
                case ChemListType.SearchByName:
                case ChemListType.SearchQueryTool:
                case ChemListType.SearchBySubstance:
                case ChemListType.UserSelection:
                case ChemListType.WorkflowRootList:
                case ChemListType.ListMerge:
                case ChemListType.Cluster:
                case ChemListType.TrainingSet:
                case ChemListType.TestSet:
                case ChemListType.AdditionalList:
                case ChemListType.Metabolites:
                case ChemListType.MixtureItem:
                case ChemListType.Category:
                case ChemListType.SubCategory:
                case ChemListType.SubCategoryMetabo:
                case ChemListType.CustomCategory:
                case ChemListType.LabelList:
                {
                    return true;
                }

                case ChemListType.GapFilling:
                case ChemListType.GapFillSubCategory:
                case ChemListType.GapFillSubCategoryMetabo:
                case ChemListType.GapFillDataFilter:
                case ChemListType.MixtureList:
                case ChemListType.Tautomers:
                {
                    return false;
                }

                default: throw new ArgumentOutOfRangeException("listType", listType, null);
            }
        }

        /// <summary>
        /// True for the database, inventory, file, search, selection, workflow-root, merge and
        /// cluster kinds, and for the training, test and additional lists. Also true for the
        /// component-list kinds, MixtureItem, SubCategory, SubCategoryMetabo and CustomCategory.
        /// False for DummyList, WorkList, the document kinds, the gap-filling kinds, Category and
        /// LabelList, so Category and SubCategory answer differently here. MakeOrphan throws.
        /// </summary>
        public static bool CanRunWorkflow(this ChemListType listType)
        {
            switch(listType)
            {
                case ChemListType.Database:
                case ChemListType.MetaboliteDatabase:
                case ChemListType.Inventory:
                case ChemListType.File:
                case ChemListType.SearchByCas:
                case ChemListType.SearchByStructure:
                case ChemListType.SearchBySmart:
                case ChemListType.SearchByName:
                case ChemListType.SearchQueryTool:
                case ChemListType.SearchBySubstance:
                case ChemListType.UserSelection:
                case ChemListType.WorkflowRootList:
                case ChemListType.ListMerge:
                case ChemListType.Cluster:
                case ChemListType.TrainingSet:
                case ChemListType.TestSet:
                case ChemListType.AdditionalList:
                case ChemListType.MixtureList:
                case ChemListType.Metabolites:
                case ChemListType.Tautomers:
                case ChemListType.MixtureItem:
                case ChemListType.SubCategory:
                case ChemListType.SubCategoryMetabo:
                case ChemListType.CustomCategory:
                {
                    return true;
                }

                case ChemListType.DummyList:
                case ChemListType.WorkList:
                case ChemListType.Document2D:
                case ChemListType.Document25D:
                case ChemListType.DocumentTautoSet:
                case ChemListType.GapFilling:
                case ChemListType.GapFillSubCategory:
                case ChemListType.GapFillSubCategoryMetabo:
                case ChemListType.GapFillDataFilter:
                case ChemListType.Category:
                case ChemListType.LabelList:
                {
                    return false;
                }

                default: throw new ArgumentOutOfRangeException("listType", listType, null);
            }
        }

        /// <summary>
        /// The only switch that names every declared member. It returns true for Cluster, the three
        /// component-list kinds, MixtureItem, SubCategory and MakeOrphan, and false for the
        /// remaining 29. So only a value outside the enum reaches the throwing default.
        /// </summary>
        public static bool CanSetDifferentTarget(this ChemListType listType)
        {
            switch(listType)
            {
                case ChemListType.Cluster:
                case ChemListType.MixtureList:
                case ChemListType.Metabolites:
                case ChemListType.Tautomers:
                case ChemListType.MixtureItem:
                case ChemListType.SubCategory:
                case ChemListType.MakeOrphan:
                {
                    return true;
                }

                case ChemListType.DummyList:
                case ChemListType.WorkList:
                case ChemListType.Document2D:
                case ChemListType.Document25D:
                case ChemListType.DocumentTautoSet:
                case ChemListType.Database:
                case ChemListType.MetaboliteDatabase:
                case ChemListType.Inventory:
                case ChemListType.File:
                case ChemListType.SearchByCas:
                case ChemListType.SearchByStructure:
                case ChemListType.SearchBySmart:
                case ChemListType.SearchByName:
                case ChemListType.SearchQueryTool:
                case ChemListType.SearchBySubstance:
                case ChemListType.UserSelection:
                case ChemListType.WorkflowRootList:
                case ChemListType.ListMerge:
                case ChemListType.GapFilling:
                case ChemListType.GapFillSubCategory:
                case ChemListType.GapFillSubCategoryMetabo:
                case ChemListType.GapFillDataFilter:
                case ChemListType.TrainingSet:
                case ChemListType.TestSet:
                case ChemListType.AdditionalList:
                case ChemListType.Category:
                case ChemListType.SubCategoryMetabo:
                case ChemListType.CustomCategory:
                case ChemListType.LabelList:
                {
                    return false;
                }

                default: throw new ArgumentOutOfRangeException("listType", listType, null);
            }
        }

        /// <summary>
        /// Only File and CustomCategory return true; the other 33 named members return false, and
        /// MakeOrphan throws.
        /// </summary>
        public static bool CanDeleteChemicals(this ChemListType listType)
        {
            switch(listType)
            {
                case ChemListType.File:
                case ChemListType.CustomCategory:
                {
                    return true;
                }

                case ChemListType.DummyList:
                case ChemListType.WorkList:
                case ChemListType.Document2D:
                case ChemListType.Document25D:
                case ChemListType.DocumentTautoSet:
                case ChemListType.Database:
                case ChemListType.MetaboliteDatabase:
                case ChemListType.Inventory:
                case ChemListType.SearchByCas:
                case ChemListType.SearchByStructure:
                case ChemListType.SearchBySmart:
                case ChemListType.SearchByName:
                case ChemListType.SearchQueryTool:
                case ChemListType.SearchBySubstance:
                case ChemListType.UserSelection:
                case ChemListType.WorkflowRootList:
                case ChemListType.ListMerge:
                case ChemListType.Cluster:
                case ChemListType.GapFilling:
                case ChemListType.GapFillSubCategory:
                case ChemListType.GapFillSubCategoryMetabo:
                case ChemListType.GapFillDataFilter:
                case ChemListType.TrainingSet:
                case ChemListType.TestSet:
                case ChemListType.AdditionalList:
                case ChemListType.MixtureList:
                case ChemListType.Metabolites:
                case ChemListType.Tautomers:
                case ChemListType.MixtureItem:
                case ChemListType.Category:
                case ChemListType.SubCategory:
                case ChemListType.SubCategoryMetabo:
                case ChemListType.LabelList:
                {
                    return false;
                }

                default: throw new ArgumentOutOfRangeException("listType", listType, null);
            }
        }

        /// <summary>
        /// False only for MixtureList, Metabolites and Tautomers, and true for the other 32 named
        /// members, which makes it the mirror image of ListContainsComponentsLists. MakeOrphan
        /// throws in both.
        /// </summary>
        public static bool GatherDataForTarget(this ChemListType listType)
        {
            switch(listType)
            {
                case ChemListType.MixtureList:
                case ChemListType.Metabolites:
                case ChemListType.Tautomers:
                {
                    return false;
                }

                case ChemListType.DummyList:
                case ChemListType.WorkList:
                case ChemListType.Document2D:
                case ChemListType.Document25D:
                case ChemListType.DocumentTautoSet:
                case ChemListType.Database:
                case ChemListType.MetaboliteDatabase:
                case ChemListType.Inventory:
                case ChemListType.File:
                case ChemListType.SearchByCas:
                case ChemListType.SearchByStructure:
                case ChemListType.SearchBySmart:
                case ChemListType.SearchByName:
                case ChemListType.SearchQueryTool:
                case ChemListType.SearchBySubstance:
                case ChemListType.UserSelection:
                case ChemListType.WorkflowRootList:
                case ChemListType.ListMerge:
                case ChemListType.Cluster:
                case ChemListType.GapFilling:
                case ChemListType.GapFillSubCategory:
                case ChemListType.GapFillSubCategoryMetabo:
                case ChemListType.GapFillDataFilter:
                case ChemListType.TrainingSet:
                case ChemListType.TestSet:
                case ChemListType.AdditionalList:
                case ChemListType.MixtureItem:
                case ChemListType.Category:
                case ChemListType.SubCategory:
                case ChemListType.SubCategoryMetabo:
                case ChemListType.CustomCategory:
                case ChemListType.LabelList:
                {
                    return true;
                }

                default: throw new ArgumentOutOfRangeException("listType", listType, null);
            }
        }

        /// <summary>
        /// True only for GapFilling, GapFillSubCategory, GapFillSubCategoryMetabo and
        /// GapFillDataFilter; the other 31 named members return false, and MakeOrphan throws. These
        /// same four kinds return false in CanGatherData, CanDoClustering, CanDeleteWithoutData and
        /// CanRunWorkflow, and return byProfiler in CanDoSubcategorization.
        /// </summary>
        public static bool IsGapFillingList(this ChemListType listType)
        {
            switch(listType)
            {
                case ChemListType.DummyList:
                case ChemListType.WorkList:
                case ChemListType.Document2D:
                case ChemListType.Document25D:
                case ChemListType.DocumentTautoSet:
                case ChemListType.Database:
                case ChemListType.MetaboliteDatabase:
                case ChemListType.Inventory:
                case ChemListType.File:
                case ChemListType.SearchByCas:
                case ChemListType.SearchByStructure:
                case ChemListType.SearchBySmart:
                case ChemListType.SearchByName:
                case ChemListType.SearchQueryTool:
                case ChemListType.SearchBySubstance:
                case ChemListType.UserSelection:
                case ChemListType.WorkflowRootList:
                case ChemListType.ListMerge:
                case ChemListType.Cluster:
                case ChemListType.TrainingSet:
                case ChemListType.TestSet:
                case ChemListType.AdditionalList:
                case ChemListType.MixtureList:
                case ChemListType.Metabolites:
                case ChemListType.Tautomers:
                case ChemListType.MixtureItem:
                case ChemListType.Category:
                case ChemListType.SubCategory:
                case ChemListType.SubCategoryMetabo:
                case ChemListType.CustomCategory:
                case ChemListType.LabelList:
                {
                    return false;
                }

                case ChemListType.GapFilling:
                case ChemListType.GapFillSubCategory:
                case ChemListType.GapFillSubCategoryMetabo:
                case ChemListType.GapFillDataFilter:
                {
                    return true;
                }

                default: throw new ArgumentOutOfRangeException("listType", listType, null);
            }
        }
    }
}
