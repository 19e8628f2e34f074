using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Dralevik.Mobile.Interfaces.Services;
using Dralevik.Mobile.ViewModels.Base;
using Xamarin.Forms;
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

        /// <summary>Starts the app on the page of the given view model, as a start-page strategy does.</summary>
        public static async Task StartOnAsync<TViewModel>(TViewModel viewModel) where TViewModel : BaseViewModel
        {
            var app = await Device.InvokeOnMainThreadAsync(() => new Dralevik.Mobile.App()).WaitAsync(TimeSpan.FromSeconds(30));
            Dralevik.Mobile.Services.DependencyService.Container.Resolve<INavigationService>().Init(viewModel);
            Assert.True(await WaitUntilAsync(() => app.MainPage is NavigationPage navigation && navigation.Navigation.NavigationStack.LastOrDefault()?.BindingContext == viewModel), "the start page did not open");
        }

        /// <summary>Whether the condition holds within 20 s.</summary>
        public static Task<bool> WaitUntilAsync(Func<bool> condition) => WaitUntilAsync(() => Task.FromResult(condition()));

        public static async Task<bool> WaitUntilAsync(Func<Task<bool>> condition)
        {
            for (var i = 0; i < 200; i++)
            {
                if (await condition())
                {
                    return true;
                }

                await Task.Delay(100);
            }

            return await condition();
        }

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
