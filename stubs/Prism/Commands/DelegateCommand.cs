// Stands in for the Prism library (Prism.Commands.DelegateCommand), which NuGet does not serve here.
using System;
using System.Threading;
using System.Windows.Input;

namespace Prism.Commands
{
    /// <summary>
    /// A command that calls the given delegates. <see cref="CanExecuteChanged"/> is raised on the
    /// synchronization context in which the command was created.
    /// </summary>
    public class DelegateCommand : ICommand
    {
        private readonly Action executeMethod;
        private readonly Func<bool> canExecuteMethod;
        private readonly SynchronizationContext synchronizationContext = SynchronizationContext.Current;

        public DelegateCommand(Action executeMethod)
            : this(executeMethod, () => true)
        {
        }

        public DelegateCommand(Action executeMethod, Func<bool> canExecuteMethod)
        {
            this.executeMethod = executeMethod;
            this.canExecuteMethod = canExecuteMethod;
        }

        public event EventHandler CanExecuteChanged;

        public void Execute()
        {
            this.executeMethod();
        }

        public bool CanExecute()
        {
            return this.canExecuteMethod();
        }

        /// <summary>
        /// Tells the bound controls to ask <see cref="CanExecute()"/> again.
        /// </summary>
        public void RaiseCanExecuteChanged()
        {
            EventHandler handler = CanExecuteChanged;
            if (handler == null)
            {
                return;
            }

            if (this.synchronizationContext != null && this.synchronizationContext != SynchronizationContext.Current)
            {
                this.synchronizationContext.Post(_ => handler(this, EventArgs.Empty), null);
            }
            else
            {
                handler(this, EventArgs.Empty);
            }
        }

        void ICommand.Execute(object parameter)
        {
            Execute();
        }

        bool ICommand.CanExecute(object parameter)
        {
            return CanExecute();
        }
    }
}
