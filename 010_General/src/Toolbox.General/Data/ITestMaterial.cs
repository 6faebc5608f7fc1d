using Toolbox.General.Substance;
using Toolbox.General.Substance.Connectivity;

namespace Toolbox.General.Data
{
    public interface ITestMaterial
    {
        /// <summary>
        /// In theory only [ No Extension , for Document Lists ,with Index = 0 ]
        /// </summary>
        Composition<AbstractSubstance<string, string>,string> Composition { get; }
        bool TestMaterialEqualToSubstance { get; }
    }
}
