using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Dralevik.Mobile.ViewModels;
using Dralevik.Mobile.ViewModels.Base;
using Launcher;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xunit;

namespace Dralevik.Mobile.Tests.Launcher
{
    /// <summary>
    /// The program started in the test's process as stubs/Launcher starts it: on the main thread, the
    /// launcher's host creates MainApplication and the activity that the intent of the launcher's
    /// arguments (--view, --send, --notification, none: the launcher's own) goes to, as in a new process
    /// with the app's data as the test's AppTestEnvironment left it. Taps run on the main thread.
    /// Disposing takes the activities down.
    /// </summary>
    public sealed class LaunchedApp : IDisposable
    {
        private static readonly TimeSpan Timeout = TimeSpan.FromSeconds(60);

        private readonly AppHost _host = new AppHost(AppPackage.Load("Dralevik.Mobile.Droid"), new Output(TextWriter.Null));

        private readonly List<string> _failedRenderers = new List<string>();

        public LaunchedApp(params string[] launcherArgs)
        {
            Assert.True(LaunchOptions.TryParse(launcherArgs, out var options, out var error), error);

            // A new process: the container is built afresh, no application is loaded yet and the app is loading.
            Dralevik.Mobile.Services.DependencyService.Invalidate();
            SQLite.SQLiteAsyncConnection.ResetPool();
            PageDisplay.RendererFailed += OnRendererFailed;
            OnMainThreadAsync(() =>
            {
                Xamarin.Forms.Application.Current = null;
                Dralevik.Mobile.App.IsLoading = true;
                _host.Start(options.CreateIntent);
            }).Wait();
        }

        public static Task<T> OnMainThreadAsync<T>(Func<T> work) => Device.InvokeOnMainThreadAsync(work).WaitAsync(Timeout);

        public static Task OnMainThreadAsync(Action work) => Device.InvokeOnMainThreadAsync(work).WaitAsync(Timeout);

        /// <summary>Taps: runs the command on the main thread and waits for an async command to end.</summary>
        public static async Task TapAsync(ICommand command, object parameter = null)
        {
            var run = await OnMainThreadAsync(() =>
            {
                if (command is IAsyncCommand asyncCommand)
                {
                    return asyncCommand.ExecuteAsync();
                }

                command.Execute(parameter);
                return Task.CompletedTask;
            });
            await run.WaitAsync(Timeout);
        }

        /// <summary>Reads probe on the main thread until it gives a value (true or an object).</summary>
        public static Task<T> WaitForAsync<T>(Func<T> probe, string what, Func<string> state = null) => WaitForAsync(() => OnMainThreadAsync(probe), what, state);

        /// <summary>Awaits probe (a query of the server, say) until it gives a value.</summary>
        public static async Task<T> WaitForAsync<T>(Func<Task<T>> probe, string what, Func<string> state = null)
        {
            var deadline = DateTime.UtcNow + Timeout;
            while (true)
            {
                var value = await probe();
                if (value is bool found ? found : value != null)
                {
                    return value;
                }

                Assert.True(DateTime.UtcNow < deadline, "waited " + Timeout.TotalSeconds + " s for " + what + state?.Invoke());
                await Task.Delay(50);
            }
        }

        /// <summary>The view model of the page shown in front, once it is a TViewModel.</summary>
        public static Task<TViewModel> WaitForPageAsync<TViewModel>() where TViewModel : class =>
            WaitForAsync(() => PageDisplay.ShownPage?.BindingContext as TViewModel, typeof(TViewModel).Name + " in front");

        /// <summary>
        /// Waits until the view models of the app's pages, and of the main shell's tabs, have finished initializing,
        /// so that no work of this app reaches the next one's container.
        /// </summary>
        public static Task WaitUntilSettledAsync()
        {
            var initializing = "";
            return WaitForAsync(() =>
            {
                var pages = Xamarin.Forms.Application.Current?.MainPage?.Navigation.NavigationStack.Concat(PageDisplay.ShownPages) ?? PageDisplay.ShownPages;
                var viewModels = pages.Select(p => p.BindingContext).OfType<BaseNavigationViewModel>().ToList();
                var tabs = viewModels.OfType<MainViewModel>().SelectMany(main => main.ChildrenViewModels ?? new List<BaseTabViewModel>()).ToList();
                var all = viewModels.Concat(tabs).Concat(tabs.OfType<NavigationTabViewModel>().SelectMany(tab => tab.ViewModelStack));
                initializing = string.Join(", ", all.Where(vm => vm.IsInitializing).Select(vm => vm.GetType().Name).Distinct());
                return initializing == "";
            }, "the app to settle", () => "; still initializing: " + initializing);
        }

        /// <summary>The elements of the pages shown and of the views an activity's dialog presenter laid over its content.</summary>
        public static IEnumerable<Element> ShownElements(Android.App.Activity activity = null)
        {
            var content = activity?.FindViewById(Android.Resource.Id.Content) as Android.Views.ViewGroup;
            var overlays = Enumerable.Range(0, content?.ChildCount ?? 0).Select(i => (content.GetChildAt(i) as IVisualElementRenderer)?.Element);
            return PageDisplay.ShownPages.Concat(overlays).Where(e => e != null).SelectMany(Descendants).Distinct();
        }

        private static IEnumerable<Element> Descendants(Element element) =>
            new[] { element }.Concat(((IElementController)element).LogicalChildren.SelectMany(Descendants));

        private void OnRendererFailed(object sender, RendererFailedEventArgs e) =>
            _failedRenderers.Add(e.Element.GetType().FullName + ": " + e.Exception.GetBaseException().Message);

        public void Dispose()
        {
            WaitUntilSettledAsync().Wait();
            // The app's pages leave delayed work that no state shows (the in-app browser checks the sign-in 2 s after it
            // appears, Personal info saves its fields 0.5 s after they fill in): it is let run with this app's session.
            System.Threading.Thread.Sleep(TimeSpan.FromSeconds(2.5));
            OnMainThreadAsync(_host.Stop).Wait();
            PageDisplay.RendererFailed -= OnRendererFailed;
            // On Android a renderer that throws stops the screen: a page the job showed had one that failed.
            Assert.Empty(_failedRenderers);
        }
    }
}
