using System;
using System.IO;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xunit;

namespace Dralevik.Mobile.Tests.App
{
    /// <summary>
    /// What the host gives the app before it starts, as stubs/Launcher does it: a data folder of its
    /// own (DRALEVIK_APP_DATA, ANDROID_DATA), Xamarin.Forms initialized with the Android application
    /// context (the main Looper runs on a thread of its own here), and a container built afresh on
    /// first use. Disposing it removes the folder and the variables.
    /// </summary>
    public sealed class AppTestEnvironment : IDisposable
    {
        private static readonly object _formsLock = new object();

        private readonly Android.App.Instrumentation _instrumentation = new Android.App.Instrumentation();
        private Android.App.Activity _activity;

        public AppTestEnvironment(string backendUrl = null)
        {
            DataFolder = Path.Combine(Path.GetTempPath(), "dralevik-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(DataFolder);

            Environment.SetEnvironmentVariable("DRALEVIK_APP_DATA", DataFolder);
            Environment.SetEnvironmentVariable("ANDROID_DATA", DataFolder);
            Environment.SetEnvironmentVariable("DRALEVIK_BACKEND_URL", backendUrl);

            // MainApplication's assembly carries the [assembly: Dependency] that hands the platform
            // registrator to Xamarin.Forms' DependencyService; it must be loaded before the first lookup.
            _ = typeof(Dralevik.Mobile.Droid.MainApplication).Assembly;
            lock (_formsLock)
            {
                if (!Forms.IsInitialized)
                {
                    Forms.Init(Android.App.Application.Context, null);
                }
            }

            SQLite.SQLiteAsyncConnection.ResetPool();
            Dralevik.Mobile.Services.DependencyService.Invalidate();
        }

        public string DataFolder { get; }

        /// <summary>
        /// Starts the app as stubs/Launcher does: MainActivity created, started and resumed on the main
        /// thread (its OnCreate loads the App, App.OnStart picks the first page), its pages shown by
        /// the stand-in platform. Disposing the environment takes the activity down.
        /// </summary>
        public async Task StartAppAsync()
        {
            await Device.InvokeOnMainThreadAsync(() =>
            {
                _activity = new Dralevik.Mobile.Droid.MainActivity { Intent = new Android.Content.Intent(Android.Content.Intent.ActionMain) };
                _instrumentation.CallActivityOnCreate(_activity, null);
                PageDisplay.Attach(Application.Current);
                _instrumentation.CallActivityOnStart(_activity);
                _instrumentation.CallActivityOnResume(_activity);
            });
        }

        /// <summary>What the probe reads on the main thread once it is there (true, or not null); fails after 30 s.</summary>
        public static Task<T> WaitForAsync<T>(Func<T> probe, string what) => WaitForAsync(() => Device.InvokeOnMainThreadAsync(probe), what);

        public static async Task<T> WaitForAsync<T>(Func<Task<T>> probe, string what)
        {
            var deadline = DateTime.UtcNow.AddSeconds(30);
            while (true)
            {
                var value = await probe();
                if (value is bool done ? done : value != null)
                {
                    return value;
                }

                Assert.True(DateTime.UtcNow < deadline, "waited 30 s for " + what);
                await Task.Delay(50);
            }
        }

        public void Dispose()
        {
            if (_activity != null)
            {
                // The app's delayed start-up work (the in-app browser checks the sign-in 2 s after it
                // appears) still reads this environment's session: it is let run before all goes.
                System.Threading.Thread.Sleep(TimeSpan.FromSeconds(3));
                Device.InvokeOnMainThreadAsync(() =>
                {
                    _instrumentation.CallActivityOnPause(_activity);
                    _instrumentation.CallActivityOnStop(_activity);
                    _instrumentation.CallActivityOnDestroy(_activity);
                }).Wait();
            }

            Dralevik.Mobile.Services.DependencyService.Invalidate();
            SQLite.SQLiteAsyncConnection.ResetPool();

            Environment.SetEnvironmentVariable("DRALEVIK_APP_DATA", null);
            Environment.SetEnvironmentVariable("ANDROID_DATA", null);
            Environment.SetEnvironmentVariable("DRALEVIK_BACKEND_URL", null);

            try
            {
                Directory.Delete(DataFolder, recursive: true);
            }
            catch (IOException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }
        }
    }
}
