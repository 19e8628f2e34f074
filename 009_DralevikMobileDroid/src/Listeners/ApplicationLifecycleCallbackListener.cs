/*
 * Keeps a static flag saying whether the current activity is an ExtensionActivity, and re-runs
 * Forms.Init with the resumed activity whenever the kind of the resumed activity differs from that
 * flag.
 */
using System.Diagnostics.CodeAnalysis;
using Android.App;
using Android.OS;
using Android.Runtime;
using Dralevik.Mobile.Droid.Platform;
using Xamarin.Forms;

namespace Dralevik.Mobile.Droid.Listeners
{
    public class ApplicationLifecycleCallbackListener : Java.Lang.Object, Android.App.Application.IActivityLifecycleCallbacks
    {
        public static bool CurrentActivityIsExtension { get; private set; }

        public void OnActivityCreated(Activity activity, Bundle savedInstanceState)
        {
            // Creation sets the flag without calling Forms.Init, so an activity that is created
            // and then resumed as the same kind triggers no re-init.
            CurrentActivityIsExtension = activity is ExtensionActivity;
        }

        public void OnActivityDestroyed(Activity activity)
        {
        }

        public void OnActivityPaused(Activity activity)
        {
        }

        public void OnActivityResumed(Activity activity)
        {
            var isExtension = activity is ExtensionActivity;
            // Example: the flag is true after an ExtensionActivity ran, then a non-extension
            // activity resumes. Its false value differs from true, so Forms.Init binds to that
            // activity.
            if (CurrentActivityIsExtension != isExtension)
            {
                CurrentActivityIsExtension = isExtension;

                Forms.Init(activity, activity?.Intent?.Extras);
            }
        }

        public void OnActivitySaveInstanceState(Activity activity, Bundle outState)
        {
            
        }

        public void OnActivityStarted(Activity activity)
        {
        }

        public void OnActivityStopped(Activity activity)
        {
        }
    }
}
