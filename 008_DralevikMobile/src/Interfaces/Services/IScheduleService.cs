/*
 * Declares scheduling of synchronous or asynchronous bool-returning functions at an interval, with
 * retry and immediate-run flags. Scheduling returns an int index, which UnscheduleTask takes back
 * and answers with a bool.
 */
using System;
using System.Threading.Tasks;

namespace Dralevik.Mobile.Interfaces.Services
{
    public interface IScheduleService
    {
        bool IsRunning { get; set; }

        int ScheduleTask(Func<bool> function, TimeSpan timeInterval, bool useRetries, bool shouldExecuteImmediately);

        int ScheduleAsyncTask(
            Func<Task<bool>> function,
            TimeSpan timeInterval,
            bool useRetries,
            bool shouldExecuteImmediately);

        bool UnscheduleTask(int index);

        void UnscheduleAllTasks();
    }
}
