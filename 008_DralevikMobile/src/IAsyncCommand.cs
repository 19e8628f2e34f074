/*
 * Async command contracts that extend ICommand with an awaitable ExecuteAsync and a parameterless
 * or typed CanExecute.
 */
using System.Threading.Tasks;
using System.Windows.Input;

namespace Dralevik.Mobile
{
    public interface IAsyncCommand : ICommand
    {
        Task ExecuteAsync();
        bool CanExecute();
    }

    /// <summary>
    /// The generic form takes its parameter typed as T rather than object.
    /// </summary>
    public interface IAsyncCommand<T> : ICommand
    {
        Task ExecuteAsync(T parameter);
        bool CanExecute(T parameter);
    }
}
