/*
 * Wraps an asynchronous action, with or without a typed parameter, as an ICommand. Execute starts
 * ExecuteAsync without awaiting it and hands the task and ErrorHandler to FireAndForgetSafeAsync.
 * ExecuteAsync checks CanExecute, sets IsExecuting and raises CanExecuteChanged before its first
 * await, then clears the flag and raises the event again in a finally block, so bound controls
 * turn off for the run and back on after it. The typed form first converts the untyped ICommand
 * parameter with TryConvert.
 */
using System;
using System.Threading.Tasks;
using Dralevik.Mobile.Extensions;

namespace Dralevik.Mobile
{
    /// <summary>
    /// Runs one asynchronous action at a time: while it runs, CanExecute is false and further
    /// Execute calls are dropped.
    /// </summary>
    public class AsyncCommand : BaseAsyncCommand, IAsyncCommand
    {
        private readonly Func<Task> _execute;
        private readonly Func<bool> _canExecute;

        public AsyncCommand(Func<Task> execute, Func<bool> canExecute = null, Action<Exception> errorHandler = null)
        {
            _execute = execute ?? throw new ArgumentNullException(nameof(execute));
            // A null canExecute counts as true, so only a running action disables the command.
            _canExecute = canExecute;
            ErrorHandler = errorHandler;
        }

        public bool CanExecute()
        {
            return !IsExecuting && (_canExecute?.Invoke() ?? true);
        }

        public async Task ExecuteAsync()
        {
            if (!CanExecute())
            {
                return;
            }

            try
            {
                // The check above and this flag both happen before the first await, so a second
                // call made on the same thread while the action runs finds IsExecuting true.
                IsExecuting = true;
                RaiseCanExecuteChanged();
                await _execute();
            }
            finally
            {
                // In finally so that an action that throws does not leave the command disabled;
                // the exception still leaves ExecuteAsync.
                IsExecuting = false;
                RaiseCanExecuteChanged();
            }
        }

        public override bool CanExecute(object parameter)
        {
            return CanExecute();
        }

        public override void Execute(object parameter)
        {
            ExecuteAsync().FireAndForgetSafeAsync(ErrorHandler);
        }
    }

    /// <summary>
    /// Typed form of AsyncCommand: the parameter ICommand passes is converted to T.
    /// </summary>
    public class AsyncCommand<T> : BaseAsyncCommand, IAsyncCommand<T>
    {
        private readonly Func<T, Task> _execute;
        private readonly Func<T, bool> _canExecute;

        public AsyncCommand(Func<T, Task> execute, Func<T, bool> canExecute = null, Action<Exception> errorHandler = null)
        {
            _execute = execute ?? throw new ArgumentNullException(nameof(execute));
            _canExecute = canExecute;
            ErrorHandler = errorHandler;
        }

        public bool CanExecute(T parameter)
        {
            return !IsExecuting && (_canExecute?.Invoke(parameter) ?? true);
        }

        public async Task ExecuteAsync(T parameter)
        {
            if (!CanExecute(parameter))
            {
                return;
            }

            try
            {
                IsExecuting = true;
                RaiseCanExecuteChanged();
                await _execute(parameter);
            }
            finally
            {
                IsExecuting = false;
                RaiseCanExecuteChanged();
            }
        }

        public override bool CanExecute(object parameter)
        {
            // A parameter that cannot be converted makes the command report that it cannot run, so
            // a bound control is disabled.
            return TryConvert(parameter, out var value) && CanExecute(value);
        }

        public override void Execute(object parameter)
        {
            if (TryConvert(parameter, out var value))
            {
                ExecuteAsync(value).FireAndForgetSafeAsync(ErrorHandler);
            }
        }

        private static bool TryConvert(object parameter, out T value)
        {
            if (parameter is T typed)
            {
                value = typed;
                return true;
            }

            // null is accepted for reference types and Nullable<>: for int? it gives null, while
            // null for int goes on and fails below, since null is not IConvertible.
            if (parameter == null && (!typeof(T).IsValueType || Nullable.GetUnderlyingType(typeof(T)) != null))
            {
                value = default(T);
                return true;
            }

            try
            {
                var targetType = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
                if (parameter != null && targetType.IsEnum)
                {
                    // Enums parse from the parameter's text, so "Red" or "1" becomes that member.
                    value = (T)Enum.Parse(targetType, parameter.ToString());
                    return true;
                }

                if (parameter is IConvertible)
                {
                    // For int? the target is int, so "3" becomes 3; "abc" throws FormatException,
                    // which is caught below, and the result is false.
                    value = (T)Convert.ChangeType(parameter, targetType);
                    return true;
                }
            }
            catch (Exception exception) when (exception is FormatException || exception is InvalidCastException || exception is ArgumentException || exception is OverflowException)
            {
            }

            value = default(T);
            return false;
        }
    }
}
