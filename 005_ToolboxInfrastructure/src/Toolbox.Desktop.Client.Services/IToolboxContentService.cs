using System.Windows.Media;
using Toolbox.General.ChemicalList;

namespace Toolbox.Desktop.Client.Services
{
    /// <summary>
    /// The program's content (artwork) for the items it shows
    /// </summary>
    public interface IToolboxContentService
    {
        /// <summary>
        /// The icon of a chemical list of the type
        /// </summary>
        ImageSource GetListIcon(ChemListType type);
    }
}
