using System;
using System.IO;
using Xamarin.Forms;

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

        public void Dispose()
        {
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
