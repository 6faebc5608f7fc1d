using Toolbox.Infrastructure.Declarations;
using Toolbox.Infrastructure.Services;

namespace Toolbox.Infrastructure.MenuContexts
{
    /// <summary>
    /// A chemical that a menu action sets
    /// </summary>
    public class ChemicalToModify
    {
        public Toolbox.Client.Declarations.IChemical Chemical { get; private set; }

        public void SetProperty(Toolbox.Client.Declarations.IChemical chemical) => Chemical = chemical;
    }

    public class DM_DepictionCellContext : DataMatrixCell
    {
        public DM_DepictionCellContext(DataMatrixCell cell) : base(cell)
        {
        }

        /// <summary>
        /// The chemical chosen to be shown in the depiction cell instead of the cell's
        /// </summary>
        public ChemicalToModify ChemicalToModify { get; } = new ChemicalToModify();
    }
}
