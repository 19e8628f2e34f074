using System;
using System.Threading.Tasks;

namespace Dralevik.Mobile.Extensions
{
    public static class TaskExtensions
    {
        /// <summary>
        /// Running a task and not wait for a response
        /// </summary>
        /// <param name="task">Task</param>
        /// <param name="handler">Error handling</param>
        public static async void FireAndForgetSafeAsync(this Task task, Action<Exception> handler = null)
        {
            try
            {
                await task;
            }
            catch (Exception ex)
            {
                handler?.Invoke(ex);
            }
        }
    }
}
