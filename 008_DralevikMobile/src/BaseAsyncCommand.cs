/*
 * Abstract ICommand base that leaves CanExecute and Execute to subclasses and shares an executing
 * flag and error handler with them; RaiseCanExecuteChanged makes bound controls re-query
 * CanExecute.
 */
using System;
using System.Windows.Input;

namespace Dralevik.Mobile
{
    public abstract class BaseAsyncCommand : ICommand
    {
        protected bool IsExecuting;
        protected Action<Exception> ErrorHandler;

        public abstract bool CanExecute(object parameter);
        public abstract void Execute(object parameter);

        public event EventHandler CanExecuteChanged;

        public void RaiseCanExecuteChanged()
        {
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
