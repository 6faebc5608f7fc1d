/*
 * Names of topological counts, numbered 1 to 9, so zero, the default value, matches no member.
 */
namespace Toolbox.General
{
    public enum ToolboxTopologicalCalculatorEnum
    {
        NumberOfAromaticBonds = 1,
        NumberOfCyclicBonds = 2,
        NumberOfDoubleBonds = 3,
        NumberOfHeavyAtoms = 4,
        NumberOfNitroGroups = 5,
        NumberOfRings = 6,
        NumberOfSingleBondsAndH = 7,
        NumberOfSingleBonds = 8,
        NumberOfRelativeNAtoms = 9
    }
}
