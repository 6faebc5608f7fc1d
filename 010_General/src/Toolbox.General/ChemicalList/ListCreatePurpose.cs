/*
 * Reasons a chemical list can be created, numbered 0 to 7, with General as the default zero value.
 */
namespace Toolbox.General.ChemicalList
{
    public enum ListCreatePurpose
    {
        General = 0,
        ListSort = 1,
        PrimaryGrouping = 2,
        ChemicalFilter = 3,
        DataFilter = 4,
        GapFillingEnter = 5,
        GapFillingRecalculation = 6,
        LogicalCombination = 7
    }
}
