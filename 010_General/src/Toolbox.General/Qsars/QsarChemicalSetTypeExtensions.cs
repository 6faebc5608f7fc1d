
/*
 * Maps the three QSAR chemical set types to the matching chemical list type and to display text.
 * Both methods throw ArgumentOutOfRangeException, with no parameter name, for any other value.
 * Adding a set type therefore needs a case in each switch.
 */
namespace Toolbox.General.Qsars
{
    public static class QsarChemicalSetTypeExtensions
    {
        public static ChemicalList.ChemListType GetListType(this QsarChemicalSetType qsarChemSetType)
        {
            switch (qsarChemSetType)
            {
                case QsarChemicalSetType.TrainingSet:
                    return ChemicalList.ChemListType.TrainingSet;
                case QsarChemicalSetType.TestSet:
                    return ChemicalList.ChemListType.TestSet;
                case QsarChemicalSetType.Additional:
                    // Additional maps to AdditionalList, the one case whose target name differs
                    // from its source.
                    return ChemicalList.ChemListType.AdditionalList;
                default:
                    throw new global::System.ArgumentOutOfRangeException();
            }
        }

        public static string ToText(this QsarChemicalSetType qsarChemSetType)
        {
            switch (qsarChemSetType)
            {
                case QsarChemicalSetType.TrainingSet:
                    return "Training set";
                case QsarChemicalSetType.TestSet:
                    return "Test set";
                case QsarChemicalSetType.Additional:
                    return "Additional set";
                default:
                    throw new global::System.ArgumentOutOfRangeException();
            }
        }
    }
}
