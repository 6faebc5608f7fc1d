using System;
using System.Windows.Input;
using Toolbox.Client.Declarations;

namespace Toolbox.Modules.ExtraActionsMenuProviders.MenuItemProviders
{
    /// <summary>
    /// The command of an extra action of a toolbox object, run for a chemical.
    /// </summary>
    public class ExtraActionCommand : ICommand
    {
        private readonly Action<IChemical> _execute;

        public ExtraActionCommand(Action<IChemical> execute, IChemical chemical = null)
        {
            _execute = execute;
            Chemical = chemical;
        }

        /// <summary>
        /// Gets the chemical the action runs for.
        /// </summary>
        public IChemical Chemical { get; private set; }

        public void SetChemical(IChemical chemical)
        {
            Chemical = chemical;
        }

        public event EventHandler CanExecuteChanged
        {
            add => CommandManager.RequerySuggested += value;
            remove => CommandManager.RequerySuggested -= value;
        }

        public bool CanExecute(object parameter) => Chemical != null;

        public void Execute(object parameter) => _execute(Chemical);
    }
}
