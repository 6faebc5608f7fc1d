using System.Threading.Tasks;
using Toolbox.General.Objects;

namespace Toolbox.Client.Declarations.Services
{
    /// <summary>
    /// The options a toolbox object (profiler, calculator, QSAR, ...) runs with in a state of the user interface; the shell provides it
    /// </summary>
    public interface IExecuteOptionsService
    {
        /// <summary>
        /// Shows the options of <paramref name="toolboxObject"/> for the state of the user interface and keeps what the user sets
        /// </summary>
        void SetOptions(ToolboxUiState state, IToolboxObjectInfo toolboxObject);

        Task<object> GetOptions(ToolboxUiState uiState, IToolboxObjectInfo toolboxObject);
    }
}
