/*
 * Returns the data matrix source tied to a chemical list, typed as object.
 */
using Toolbox.Client.Declarations;

namespace Toolbox.Infrastructure
{
    public interface IMainDataMatrixController
    {
        object GetAssociatedDataMatrixSource(IChemicalList list);
    }
}
