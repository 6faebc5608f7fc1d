using System.Threading.Tasks;
using Toolbox.General.Objects;

namespace Toolbox.Client.Declarations.Services
{
    /// <summary>
    /// The options a toolbox object runs with in a state of the user interface; the shell provides it
    /// </summary>
    public interface IExecuteOptionsService
    {
        Task<object> GetOptions(ToolboxUiState uiState, IToolboxObjectInfo toolboxObject);
    }
}
