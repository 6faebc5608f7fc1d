/*
 * Source kinds reported through ISubstanceSourceExtended.SourceType.
 */
namespace Toolbox.General.Substance.QA
{
    [global::System.Serializable]
    public enum SubstanceSourceType
    {
        /// <summary>
        /// Implicit values run 0 through 4 in declared order.
        /// </summary>
        Inventory,
        Database,
        TrainingSet,
        Undefined,
        MetaboliteDatabase
    }
}
