using System;
using System.Windows.Input;

namespace RENDALOR.UI.WPF.Tools.Commands
{
    /// <summary>
    /// A command that calls the given delegates; <see cref="CheckCanExecute"/> tells the bound controls to ask again.
    /// </summary>
    public class ActionCommand : ICommand
    {
        private readonly Action execute;
        private readonly Func<bool> canExecute;

        public ActionCommand(Action execute, Func<bool> canExecute = null)
        {
            this.execute = execute;
            this.canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            return this.canExecute == null || this.canExecute();
        }

        public void Execute(object parameter)
        {
            this.execute();
        }

        public void CheckCanExecute()
        {
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
