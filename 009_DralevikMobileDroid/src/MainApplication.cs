using System;
using Android.App;
using Android.Runtime;
using Dralevik.Mobile.Droid.DependenciesRegistrators;
using Dralevik.Mobile.Droid.Listeners;

// Lets Xamarin.Forms' DependencyService hand the platform registrator to the shared container.
[assembly: Xamarin.Forms.Dependency(typeof(PlatformDependenciesRegistrator))]

namespace Dralevik.Mobile.Droid
{
    [Application(Label = "Karma", Icon = "@mipmap/icon")]
    public class MainApplication : Application
    {
        public MainApplication(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        public override void OnCreate()
        {
            base.OnCreate();

            // Tracks which activity is in front, so the extension and the main app can tell each
            // other apart.
            RegisterActivityLifecycleCallbacks(new ApplicationLifecycleCallbackListener());
        }
    }
}
