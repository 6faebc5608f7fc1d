/*
 * Maps action names to ICommand objects, and Invoke calls one by name, returning a bool.
 */
using System.Windows.Input;

namespace Toolbox.Infrastructure.Services
{
    public interface IToolboxCommandInvokeService
    {
        bool Invoke(string actionName, object parameter = null);
        void Register(string actionName, ICommand command);
    }
}
