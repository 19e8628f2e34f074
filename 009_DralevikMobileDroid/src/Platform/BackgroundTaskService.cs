/*
 * RunAsync completes when backgroundTask completes, because Task.Run unwraps a Task-returning
 * lambda; taskName plays no part.
 */
using Dralevik.Mobile.Interfaces.Platform;
using System;
using System.Threading.Tasks;

namespace Dralevik.Mobile.Droid.Platform
{
    public class BackgroundTaskService : IBackgroundTaskService
    {
        public async Task RunAsync(Task backgroundTask, string taskName)
        {
            await Task.Run(() => backgroundTask);
        }
    }
}
