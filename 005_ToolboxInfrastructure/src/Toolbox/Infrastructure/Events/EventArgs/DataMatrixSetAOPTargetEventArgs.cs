/*
 * Names the chemical list and, optionally, one chemical to act as the AOP target.
 */
using Toolbox.Client.Declarations;

namespace Toolbox.Infrastructure.Events.EventArgs
{
    public class DataMatrixSetAOPTargetEventArgs
    {
        public readonly IChemicalList ChemicalList;
        public readonly IChemical Chemical;
        
        /// <summary>
        /// Chemical defaults to null, which leaves only the list specified; both fields are fixed
        /// after construction.
        /// </summary>
        public DataMatrixSetAOPTargetEventArgs(IChemicalList chemicalList, IChemical chemical = null)
        {
            ChemicalList = chemicalList;
            Chemical = chemical;
        }
    }
}
