/*
 * Base command that forwards execution to a wrapped command and also holds an arbitrary context
 * object.
 */
using System;
using System.Windows.Input;

namespace Toolbox.Infrastructure.Extensibility.MenuContexts
{
    public abstract class ExtraActionCommandDecorator : ICommand
    {
        public object Context { get; set; }

        public ICommand DecoratedCommand { get; set; }

        /// <summary>
        /// Always enabled unless a subclass overrides this; the wrapped command's CanExecute is not
        /// consulted.
        /// </summary>
        public virtual bool CanExecute(object parameter)
        {
            return true;
        }

        public virtual void Execute(object parameter)
        {
            // With no decorated command assigned, execution does nothing.
            DecoratedCommand?.Execute(parameter);
        }

        public event EventHandler CanExecuteChanged;
    }
    
    
}
