/*
 * Searches by SMILES into a tuple of chemical list, int list and bool, with a flag for the
 * selection dialog. It also selects a target endpoint asynchronously.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Toolbox.Client.Declarations;

namespace Toolbox.Infrastructure.Views
{
    public interface IInputModuleController
    {
        Task<System.Tuple<IChemicalList, List<int>, bool>> GetListWithSearchBySmilesResults(string smiles, bool displaySelectionDialog, bool calledFromSui = false);

        Task SelectTargetEndpointAsync(object arg);
    }
}
