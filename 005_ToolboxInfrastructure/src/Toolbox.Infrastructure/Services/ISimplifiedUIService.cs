/*
 * Asynchronously creates the window for the simplified user interface.
 */
using System.Threading.Tasks;
using System.Windows;

namespace Toolbox.Infrastructure.Services
{
    public interface ISimplifiedUIService
    {
        Task<Window> CreateWindowAsync();
    }
}
