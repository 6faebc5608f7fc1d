using System.Threading.Tasks;
using Toolbox.General.Objects;

namespace Toolbox.Client.Declarations.Services
{
    /// <summary>
    /// The options a toolbox object (profiler, calculator, QSAR, ...) runs with in a state of the user interface; the shell provides it.
    /// </summary>
    public interface IExecuteOptionsService
    {
        /// <summary>
        /// Shows the options of <paramref name="toolboxObject"/> for the state of the user interface and keeps what the user sets.
        /// </summary>
        void SetOptions(ToolboxUiState state, IToolboxObjectInfo toolboxObject);

        /// <summary>
        /// The options the object runs with in the state, as the options text it is run with (null when it has none).
        /// </summary>
        Task<string> GetOptions(ToolboxUiState uiState, IToolboxObjectInfo toolboxObject);
    }
}
