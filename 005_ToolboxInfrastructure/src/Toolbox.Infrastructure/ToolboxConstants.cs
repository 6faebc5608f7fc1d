/*
 * Gathers shared identifiers: ribbon tab priorities, view-object key strings, fixed Guid keys and
 * dotted command identifiers, plus one localized message.
 */
using System;
using RENDALOR.Toolbox.Client.Localization;

namespace Toolbox.Infrastructure
{
    /// <summary>
    /// Holds only constant and static members; nothing here keeps state.
    /// </summary>
    public class ToolboxConstants
    {
        /// <summary>
        /// Priorities run one apart from 101 down to 95, so each tab has a distinct value, and
        /// inserting a tab between two existing ones means renumbering. As const values they are
        /// compiled into calling assemblies, which must be rebuilt if a number changes.
        /// </summary>
        public const int RibbonTabSimplifiedUIPriority = 101;
        public const int RibbonTabInputPriority = 100;
        public const int RibbonTabProfillingPriority = 99;
        public const int RibbonTabEndpointPriority = 98;
        public const int RibbonTabCategoryDefinitionPriority = 97;
        public const int RibbonTabDataGapFillingPriority = 96;
        public const int RibbonTabReportPriority = 95;

        /// <summary>
        /// Key names whose values equal the field names, except VO_Hazzard below.
        /// </summary>
        public const string VO_TargetEndpoint = "VO_TargetEndpoint";
        public const string VO_SelectedEndpoint = "VO_SelectedEndpoint";
        public const string VO_Category = "VO_Category";
        /// <summary>
        /// Static readonly rather than const, so callers read the value at run time instead of
        /// embedding it.
        /// </summary>
        public static readonly string VO_Hazzard = "VO_HazardEffects";

        /// <summary>
        /// Fixed Guid values; code comparing against them matches only these exact Guids.
        /// </summary>
        public static readonly Guid VOH_Profiles = new Guid("0A52DBBA-67D4-472F-99FD-58CD3818D97D");
        public static readonly Guid VOH_Simulators = new Guid("E81B4B62-6CC9-4152-A6EC-E19D4F2462CD");
        public static readonly Guid VOH_Databases = new Guid("0DEF5304-4C90-4C97-82CA-0D19E6181612");
        public static readonly Guid VOH_MetaboliteDatabases = new Guid("6251B0DF-160F-4650-BFAF-5A8B86D68455");
        public static readonly Guid VOH_GroupingOptions  = new Guid("6DC2A58A-EF54-4E90-B84C-9E220B1E0A6E");
        public static readonly Guid VOH_Inventories = new Guid("FA2B4F28-04BB-46C9-BBFB-1E9B855823A0");
        public static readonly Guid VOH_Calculators = new Guid("AEB1A042-FBB4-4D87-93CD-506C2A02C6F4");

        /// <summary>
        /// Dotted identifier strings grouped by leading segment, such as Input, Toolbox.Client and
        /// Internal; they are plain values, so renaming one changes the identifier itself.
        /// </summary>
        public static readonly string IC_SearchByCAS = "Input.SingleChemical.Button.CAS";
        public static readonly string IC_SearchByName = "Input.SingleChemical.Button.Name";
        public static readonly string IC_SearchByStructure = "Input.SingleChemical.Button.Structure";
        public static readonly string IC_SelectFromDatabase = "Input.ChemicalList.Button.Database";
        public static readonly string IC_SelectFromMetaboliteDatabase = "Input.ChemicalList.Button.MetaboliteDatabase";
        public static readonly string IC_SelectFromInventory = "Input.ChemicalList.Button.Inventory";
        public static readonly string IC_SelectFromFile = "Input.ChemicalList.Button.List";
        public static readonly string IC_QueryToolEx = "Input.Search.Button.QueryTool";
        public static readonly string IC_ShowFullColorLegend = "Toolbox.Client.Color.Legend";
        public static readonly string IC_ShowSimpleColorLegend = "Toolbox.Client.Color.Legend.Simple";
        public static readonly string IC_SelectTargetEndpoint = "Input.SelectTargetEndpoint";
        public static readonly string IC_ColorProfilesBy = "Internal.Profiling.MasterView.ColorProfilersBy";
        public static readonly string IC_ColorMetabolismsBy = "Internal.Profiling.MasterView.ColorMetabolismsBy";
        public static readonly string IC_ColorGroupingMethodsBy = "Internal.CategoryDefinition.MasterView.ColorGroupingMethodsBy";
        public static readonly string IC_ColorDatabasesBy = "Internal.Endpoint.MasterView.ColorDatabasesBy";
        public static readonly string IC_GroupProfilersAndMetabolismsByChanitaEtAl = "Internal.Wishlist.Group.AuthorEtAl";
        public static readonly string IC_GroupGroupingMethodsByChanitaEtAl = "Internal.Wishlist.Group.AuthorEtAl.NoComment";

        /// <summary>
        /// Category variants of the input identifiers above, all under the System.Custom.Category
        /// prefix.
        /// </summary>
        public static readonly string IC_CategorySearchByCAS = "System.Custom.Category.CAS";
        public static readonly string IC_CategorySearchByName = "System.Custom.Category.Name";
        public static readonly string IC_CategorySearchByStructure = "System.Custom.Category.Structure";
        public static readonly string IC_CategotySelectFromDatabase = "System.Custom.Category.Database";
        public static readonly string IC_CategorySelectFromInventory = "System.Custom.Category.Inventory";
        public static readonly string IC_CategorySelectFromFile = "System.Custom.Category.File";

        /// <summary>
        /// Identifiers for saving work and for editing a composition, outside the groups above.
        /// </summary>
        public static readonly string IC_SaveWork = "System.Persistence.SaveWork";

        public static readonly string IC_EditComposition = "Edit.Composition";

        /// <summary>
        /// Expression-bodied, so each read asks the Resources class again rather than keeping a
        /// value cached from startup.
        /// </summary>
        public static string ToolboxMessageInvalidResultProducerId => Resources.ToolboxMessage_InvalidResultProducerId;
    }
}
