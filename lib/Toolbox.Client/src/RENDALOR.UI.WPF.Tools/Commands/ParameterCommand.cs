using System;
using System.Windows.Input;

namespace RENDALOR.UI.WPF.Tools.Commands
{
    /// <summary>
    /// A command that hands its parameter to the given delegate
    /// </summary>
    public class ParameterCommand : ICommand
    {
        private readonly Action<object> execute;
        private readonly Func<object, bool> canExecute;

        public ParameterCommand(Action<object> execute, Func<object, bool> canExecute = null)
        {
            this.execute = execute;
            this.canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter) => canExecute == null || canExecute(parameter);

        public void Execute(object parameter) => execute(parameter);

        /// <summary>
        /// Tells the bound controls to ask <see cref="CanExecute"/> again
        /// </summary>
        public void RaiseCanExecuteChanged() => CanExecuteChanged?.Invoke(this, EventArgs.Empty);
    }
}
