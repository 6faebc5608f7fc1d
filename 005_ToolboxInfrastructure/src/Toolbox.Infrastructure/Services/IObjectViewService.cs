using System.Threading.Tasks;
using Toolbox.Client.Declarations;
using Toolbox.General.Objects;

namespace Toolbox.Infrastructure.Services
{
    /// <summary>
    /// Shows a toolbox object (a prediction domain, a profiler, ...) in its own view.
    /// </summary>
    public interface IObjectViewService
    {
        /// <summary>
        /// Shows <paramref name="toolboxObject"/> for the state of the user interface (the chemical and row selected).
        /// </summary>
        Task DisplayObject(IToolboxObjectInfo toolboxObject, ToolboxUiState state);
    }
}
