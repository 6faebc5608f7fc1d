using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Windows.Input;
using Toolbox.Infrastructure.Services;

namespace Toolbox.App.Services
{
    /// <summary>
    /// Runs a command by its name (the ribbon registers the commands of the buttons that have an invoke name).
    /// </summary>
    [Export(typeof(IToolboxCommandInvokeService))]
    public class CommandInvokeService : IToolboxCommandInvokeService
    {
        private readonly Dictionary<string, ICommand> commands = new Dictionary<string, ICommand>();

        /// <summary>
        /// Runs the command registered under <paramref name="actionName"/>; false when there is none or it cannot run now.
        /// </summary>
        public bool Invoke(string actionName, object parameter = null)
        {
            if (!this.commands.TryGetValue(actionName, out ICommand command) || !command.CanExecute(parameter))
            {
                return false;
            }

            command.Execute(parameter);
            return true;
        }

        public void Register(string actionName, ICommand command)
        {
            this.commands[actionName] = command;
        }
    }
}
