/*
 * Wraps a sync or async callback in an AsyncCommand that first waits executionDelay milliseconds.
 * ExecuteOnce triggers that command, and the command decides how repeated triggers are handled.
 */
using System;
using System.Threading.Tasks;

namespace Dralevik.Mobile.Utils
{
    public class InvocationFilter
    {
        private readonly AsyncCommand _command;

        public InvocationFilter(Action action, int executionDelay = 0)
        {
            _command = new AsyncCommand(async () =>
            {
                // A delay of 0 completes immediately, so by default the callback runs without
                // waiting.
                await Task.Delay(executionDelay);
                action();
            });
        }

        public InvocationFilter(Func<Task> func, int executionDelay = 0)
        {
            _command = new AsyncCommand(async () =>
            {
                await Task.Delay(executionDelay);
                await func();
            });
        }

        public void ExecuteOnce()
        {
            _command.Execute(null);
        }
    }
}
