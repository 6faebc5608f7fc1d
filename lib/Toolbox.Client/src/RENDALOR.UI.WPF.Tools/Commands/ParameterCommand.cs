using System;
using System.Windows.Input;

namespace RENDALOR.UI.WPF.Tools.Commands
{
    /// <summary>
    /// A command that hands its parameter to the given delegate; WPF asks <see cref="CanExecute"/> again when it requeries its commands.
    /// </summary>
    public class ParameterCommand : ICommand
    {
        private readonly Action<object> execute;
        private readonly Func<bool> canExecute;

        public ParameterCommand(Action<object> execute, Func<bool> canExecute = null)
        {
            this.execute = execute;
            this.canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged
        {
            add => CommandManager.RequerySuggested += value;
            remove => CommandManager.RequerySuggested -= value;
        }

        public bool CanExecute(object parameter)
        {
            return this.canExecute == null || this.canExecute();
        }

        public void Execute(object parameter)
        {
            this.execute(parameter);
        }
    }
}
