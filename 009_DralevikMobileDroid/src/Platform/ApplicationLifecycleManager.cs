/*
 * Moves the task holding MainActivity to the background without finishing it; passing true lets
 * this work from any activity in the task.
 */
using Android.App;
using Dralevik.Mobile.Interfaces.Platform;

namespace Dralevik.Mobile.Droid.Platform
{
    public class ApplicationLifecycleManager : IApplicationLifecycleManager
    {
        public void MoveToBackground()
        {
            (MainActivity.Instance as Activity).MoveTaskToBack(true);
        }
    }
}
