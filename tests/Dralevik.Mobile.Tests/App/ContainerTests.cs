/*
 * Loads the app on the main thread, then checks the program's container. It must resolve the
 * platform's file system provider, map a view model to a new page on each call, map a popup view
 * model to its view, and give null for a type with no bound view.
 */
using System;
using System.Threading.Tasks;
using Dralevik.Mobile.Droid.Platform;
using Dralevik.Mobile.Interfaces.Platform;
using Dralevik.Mobile.Pages;
using Dralevik.Mobile.Popups;
using Dralevik.Mobile.ViewModels.Authorizations;
using Dralevik.Mobile.ViewModels.Popups;
using Xamarin.Forms;
using Xunit;
using AppDependencyService = Dralevik.Mobile.Services.DependencyService;

namespace Dralevik.Mobile.Tests.App
{
    [Collection(AppStateCollection.Name)]
    public class ContainerTests : IDisposable
    {
        private readonly AppTestEnvironment _environment = new AppTestEnvironment();

        [Fact]
        public async Task TheProgramsContainerResolvesTheViewBoundToAViewModel()
        {
            // Pages take their styles from the application's resources: MainActivity loads the App
            // before the first page is shown.
            await Device.InvokeOnMainThreadAsync(() => new Dralevik.Mobile.App()).WaitAsync(TimeSpan.FromSeconds(30));
            var container = AppDependencyService.Container;

            // The platform registrator came in through Xamarin.Forms' DependencyService.
            Assert.IsType<FileSystemProvider>(container.Resolve<IFileSystemProvider>());

            // Every wait is capped at 30 s, so a stuck main thread fails the test instead of
            // hanging it.
            var page = await container.ResolvePageForViewModelAsync<LoginViewModel>().WaitAsync(TimeSpan.FromSeconds(30));
            Assert.IsType<LoginPage>(page);
            // A second resolution returns a different page object, so each call builds a new page.
            Assert.NotSame(page, await container.ResolvePageForViewModelAsync<LoginViewModel>().WaitAsync(TimeSpan.FromSeconds(30)));

            var view = await container.ResolveViewForViewModelAsync<AnimationPopupViewModel>().WaitAsync(TimeSpan.FromSeconds(30));
            Assert.IsType<AnimationPopup>(view);

            // The test class itself stands for a type with no bound page, and the result is null
            // rather than an exception.
            Assert.Null(await container.ResolvePageForViewModelAsync<ContainerTests>());
        }

        public void Dispose() => _environment.Dispose();
    }
}
