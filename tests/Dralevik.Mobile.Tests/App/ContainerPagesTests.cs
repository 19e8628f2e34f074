/*
 * Checks the app's dependency container against its own view-model-to-view bindings, and checks
 * that navigation starts on the right page. The first test runs the shared registrator against
 * BindingRecorder to learn which view models are bound to pages. It then closes the container's
 * generic page-resolution method for each of those types by reflection and compares the page it
 * gets with the bound type. Every test first constructs the App on the main thread, and each test
 * instance owns an AppTestEnvironment that Dispose releases.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading.Tasks;
using Autofac;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Interfaces.Services;
using Dralevik.Mobile.Tabs;
using Dralevik.Mobile.ViewModels.Base;
using Xamarin.Forms;
using Xunit;
using AppDependencyService = Dralevik.Mobile.Services.DependencyService;

namespace Dralevik.Mobile.Tests.App
{
    /// <summary>
    /// Tests in the same xUnit collection never run in parallel, and that matters here because each
    /// test constructs the App and reads the static AppDependencyService.Container.
    /// </summary>
    [Collection(AppStateCollection.Name)]
    public class ContainerPagesTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so each test gets its own environment, and
        /// Dispose releases it after that test.
        /// </summary>
        private readonly AppTestEnvironment _environment = new AppTestEnvironment();

        [Fact]
        public async Task EveryPageBoundToAViewModelIsBuiltWithTheAppsResources()
        {
            // The App is constructed on the main thread before the container is read; WaitAsync
            // turns a hang into a TimeoutException after 30 seconds.
            await Device.InvokeOnMainThreadAsync(() => new Dralevik.Mobile.App()).WaitAsync(TimeSpan.FromSeconds(30));
            var container = AppDependencyService.Container;
            // The open generic method definition is fetched once and closed below for each view
            // model type, because those types are known only at run time as Type values.
            var resolvePage = typeof(IDependencyContainer).GetMethod(nameof(IDependencyContainer.ResolvePageForViewModelAsync));

            // The recorder keeps only the bindings the registrator declares; a registrator that
            // resolved a service during Initialize would throw NotSupportedException here.
            var bindings = new BindingRecorder();
            new SharedDependenciesRegistrator().Initialize(bindings);

            var failures = new List<string>();
            var pages = 0;
            foreach (var (viewModelType, viewType) in bindings.Bindings)
            {
                // Bindings whose view type is not a Page are skipped and not counted toward the
                // total checked below.
                if (!typeof(Page).IsAssignableFrom(viewType))
                {
                    continue;
                }

                pages++;
                try
                {
                    // If resolution throws synchronously, the exception arrives wrapped in
                    // TargetInvocationException; if it fails asynchronously, it surfaces when the
                    // task is awaited; if it takes more than 30 seconds, a TimeoutException is
                    // raised. The catch below records all three cases.
                    var page = await ((Task<Page>)resolvePage.MakeGenericMethod(viewModelType).Invoke(container, null)).WaitAsync(TimeSpan.FromSeconds(30));
                    // A null page, or a page of the wrong type, is recorded as a failure rather
                    // than thrown, so a single run reports every broken binding.
                    if (page?.GetType() != viewType)
                    {
                        failures.Add($"{viewModelType.Name}: {page?.GetType().Name ?? "null"} instead of {viewType.Name}");
                    }
                }
                catch (Exception ex)
                {
                    // The exception is unwrapped down to its innermost cause, so the message names
                    // the root error rather than the reflection or resolution wrappers.
                    var cause = ex is TargetInvocationException ? ex.InnerException : ex;
                    while (cause.InnerException != null)
                    {
                        cause = cause.InnerException;
                    }

                    failures.Add($"{viewModelType.Name} -> {viewType.Name}: {cause.GetType().Name}: {cause.Message}");
                }
            }

            // This lower bound makes the test fail when few page bindings were recorded, so an
            // empty or truncated registration cannot pass with zero failures.
            Assert.True(pages > 20, "only " + pages + " pages are bound");
            // All failures are joined, one per line, into the assertion message.
            Assert.True(failures.Count == 0, string.Join(Environment.NewLine, failures));
        }

        [Fact]
        public async Task TheListSheetsBuiltInCodeFindTheFontNamesOfTheMergedStyles()
        {
            await Device.InvokeOnMainThreadAsync(() => new Dralevik.Mobile.App()).WaitAsync(TimeSpan.FromSeconds(30));

            var popup = await AppDependencyService.Container.ResolveViewForViewModelAsync<Dralevik.Mobile.ViewModels.Popups.AddToListViewModel>().WaitAsync(TimeSpan.FromSeconds(30));
            Assert.IsType<Dralevik.Mobile.Popups.AddToListPopup>(popup);

            // The bottom sheet is constructed directly on the main thread; the test passes as long
            // as its constructor completes without throwing.
            var sheet = await Device.InvokeOnMainThreadAsync(() => new Dralevik.Mobile.Pages.Native.EditTagSavingBottomSheet()).WaitAsync(TimeSpan.FromSeconds(30));
            Assert.NotNull(sheet);
        }

        [Fact]
        public async Task InitShowsTheStartPageBeforeItReturnsAndThrowsForAViewModelWithNoPage()
        {
            await Device.InvokeOnMainThreadAsync(() => new Dralevik.Mobile.App()).WaitAsync(TimeSpan.FromSeconds(30));
            var navigation = AppDependencyService.Container.Resolve<INavigationService>();
            var start = new Dralevik.Mobile.ViewModels.GetStartedViewModel();

            // CurrentPage is read right after Init returns, so Init must put the start page in
            // place synchronously.
            navigation.Init(start);

            Assert.Same(start, navigation.CurrentPage.BindingContext);
            // ViewModelWithNoPage is private to this class, so no registration can bind it, and
            // Init must throw ArgumentNullException for it.
            Assert.Throws<ArgumentNullException>(() => navigation.Init(new ViewModelWithNoPage()));
        }

        public void Dispose() => _environment.Dispose();

        private sealed class ViewModelWithNoPage : BaseViewModel
        {
        }

        /// <summary>Keeps the view model to view bindings a registrator makes and nothing else.</summary>
        private sealed class BindingRecorder : IDependencyContainer
        {
            /// <summary>
            /// Holds the pairs in the order RegisterBinding was called; duplicates are kept.
            /// </summary>
            public List<(Type ViewModel, Type View)> Bindings { get; } = new List<(Type, Type)>();

            public void RegisterBinding<TViewModel, TView>() where TView : class where TViewModel : class => Bindings.Add((typeof(TViewModel), typeof(TView)));

            /// <summary>
            /// Resolution is never supported here, so any attempt to resolve during registration
            /// fails the test with NotSupportedException.
            /// </summary>
            public T Resolve<T>() where T : class => throw new NotSupportedException();
            public T Resolve<T>(string serviceName) where T : class => throw new NotSupportedException();
            public Task<View> ResolveViewForViewModelAsync<TViewModel>() => throw new NotSupportedException();
            public BaseTab ResolveTabForViewModel(BaseViewModel viewModel) => throw new NotSupportedException();
            public Task<Page> ResolvePageForViewModelAsync<TViewModel>() => throw new NotSupportedException();
            /// <summary>
            /// Plain registrations are accepted and dropped, and Build does nothing.
            /// </summary>
            public void Register<TImplementation>() { }
            public void Register<TImplementation>(Func<IComponentContext, TImplementation> func) { }
            public void Register<TImplementation>(Func<IComponentContext, TImplementation> func, string serviceName) { }
            public void Register<TAbstraction, TImplementation>(Func<IComponentContext, TImplementation> func) { }
            public void RegisterSingle<TImplementation>() { }
            public void RegisterSingle<TImplementation>(Func<IComponentContext, TImplementation> func) { }
            public void RegisterSingle<TImplementation>(Func<IComponentContext, TImplementation> func, string serviceName) { }
            public void RegisterSingle<TAbstraction, TImplementation>() { }
            public void RegisterSingle<TAbstraction, TImplementation>(Func<IComponentContext, TImplementation> func) { }
            public void Build() { }
        }
    }
}
