using System;
using System.Windows.Input;

namespace RENDALOR.UI.WPF.Tools.Commands
{
    /// <summary>
    /// A command that passes its parameter to the given delegate; it can run when the given check says so, asked again whenever WPF requeries its commands.
    /// </summary>
    public class ParameterCommand : ICommand
    {
        private readonly Action<object> execute;
        private readonly Func<object, bool> canExecute;

        public ParameterCommand(Action<object> execute)
            : this(execute, (Func<object, bool>)null)
        {
        }

        public ParameterCommand(Action<object> execute, Func<bool> canExecute)
            : this(execute, canExecute == null ? null : _ => canExecute())
        {
        }

        public ParameterCommand(Action<object> execute, Func<object, bool> canExecute)
        {
            this.execute = execute;
            this.canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged
        {
            add => CommandManager.RequerySuggested += value;
            remove => CommandManager.RequerySuggested -= value;
        }

        public bool CanExecute(object parameter) => this.canExecute == null || this.canExecute(parameter);

        public void Execute(object parameter) => this.execute(parameter);
    }
}
