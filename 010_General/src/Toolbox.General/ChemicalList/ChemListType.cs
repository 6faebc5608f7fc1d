using System;

namespace Toolbox.General.ChemicalList
{
    /// <summary>
    /// Values are implicit from 0 in declaration order, so inserting a member shifts every later
    /// value, including serialized ones.
    /// </summary>
    [Serializable]
    public enum ChemListType
    {
          /// <summary>
          /// DummyList is 0, which is the enum's default value.
          /// </summary>
          DummyList
        , WorkList
        , Document2D
        , Document25D
		, DocumentTautoSet
        , Database
        , MetaboliteDatabase
        , Inventory
        , File
        , SearchByCas
        , SearchByStructure
	    , SearchBySmart
		, SearchByName
		, SearchQueryTool
		, SearchBySubstance
        , UserSelection
        , WorkflowRootList
        , ListMerge
        , Cluster
        , GapFilling
        , GapFillSubCategory // -> default ==> divide Kateg TO Out In Ration (je to strikro viazane na GapFilling)
        , GapFillSubCategoryMetabo
        , GapFillDataFilter
        , TrainingSet
        , TestSet
        , AdditionalList
        , MixtureList
        , Metabolites
        , Tautomers
        , MixtureItem
        , Category /// toto  je nova vec ===> dovod kataloguzujeme z nejakeho "categorizing objectu" ... nie mixtury alebo Nula ..., 
        , SubCategory
        , SubCategoryMetabo
        , CustomCategory
        , MakeOrphan // helper enum
        , LabelList /// it must be last in seuqence because when we list theme as start target we want to avoid that type of lust( kvli FILES ktory sa budu start targets)
    }
}
