/*
 * Serializable role of a chemical in a QSAR set: training, test or additional.
 */
using System;

namespace Toolbox.General.Qsars
{
    [Serializable]
    public enum QsarChemicalSetType { TrainingSet, TestSet, Additional };
}
