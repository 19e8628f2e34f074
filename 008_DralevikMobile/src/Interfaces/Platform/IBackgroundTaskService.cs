/*
 * Declares RunAsync, whose task name defaults to the interface's own name.
 */
using System.Threading.Tasks;

namespace Dralevik.Mobile.Interfaces.Platform
{
    public interface IBackgroundTaskService
    {
        Task RunAsync(Task backgroundTask, string taskName = nameof(IBackgroundTaskService));
    }
}
