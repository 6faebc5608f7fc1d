using System.Threading.Tasks;
using Toolbox.General.Objects;

namespace Toolbox.Client.Declarations.Services
{
    /// <summary>
    /// Lets the user set the options of a toolbox object (profiler, calculator, QSAR, ...)
    /// </summary>
    public interface IExecuteOptionsService
    {
        /// <summary>
        /// Shows the options of <paramref name="toolboxObject"/> for the state of the user interface and keeps what the user sets
        /// </summary>
        void SetOptions(ToolboxUiState state, IToolboxObjectInfo toolboxObject);

        /// <summary>
        /// The options <paramref name="toolboxObject"/> runs with in the state of the user interface; null when it has none
        /// </summary>
        Task<object> GetOptions(ToolboxUiState uiState, IToolboxObjectInfo toolboxObject);
    }
}
