/*
 * Drives Xamarin.Forms navigation through a NavigationPage that it installs as the application's
 * main page. For each view model it resolves the registered page, sets the model as that page's
 * BindingContext, and then pushes, pops or replaces pages. Init must run first, because it stores
 * the INavigation that every other member reads. Stack changes are sent to the main thread through
 * DeviceExtensions. NavigateToAsyncWithResult gives a TaskCompletionSource to view models that
 * implement INavigationResultHandler and waits until they complete it.
 */
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Interfaces.Services;
using Dralevik.Mobile.Pages;
using Dralevik.Mobile.ViewModels.Base;
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Dralevik.Mobile.Services
{
    public class NavigationService : INavigationService
    {
        /// <summary>
        /// When this is non-null, NavigateBackAsync completes it with the back-navigation data and
        /// then sets it to null, so each source receives a single result.
        /// </summary>
        private TaskCompletionSource<object> _modalNavigationTaskCompletionSource = null;
        private INavigation _nativeNavigation;

        /// <summary>
        /// The last entry of the stack is the page on top. Enumerable.Last throws if the stack is
        /// empty.
        /// </summary>
        public Page CurrentPage => _nativeNavigation.NavigationStack.Last();

        public int PagesCount => _nativeNavigation.NavigationStack.Count;

        /// <summary>
        /// Runs SetupRootPageAsync synchronously. A repeated call is reported to analytics and then
        /// rebuilds the root from scratch.
        /// </summary>
        public void Init<TViewModel>(TViewModel viewModel) where TViewModel : BaseViewModel
        {
            if (_nativeNavigation != null)
            {
                // Looks like this route has not been setup corectly or redundantly called
                AnalyticsService.TrackException("NavigationService has already been initialized.", nameof(Init));

                // If there are issues, nulling the navigation can fix it
                _nativeNavigation = null;
            }
            // Waited for, so _nativeNavigation is set when Init returns, and a page that can't be
            // set up throws to the caller.
            SetupRootPageAsync(viewModel).GetAwaiter().GetResult();
        }

        public async Task NavigateToAsync<TViewModel>(TViewModel viewModel, bool needShowAnimation = true) where TViewModel : BaseViewModel
        {
            // Find our registered page
            var page = await DependencyService.Container.ResolvePageForViewModelAsync<TViewModel>();

            // An unregistered view model fails here, before anything is pushed.
            if (page == null)
            {
                throw new ArgumentNullException(nameof(page), "View/Page not registered in IOC framework");
            }

            // Set the Viewmodel as the page's BindingContext
            page.BindingContext = viewModel;

            await DeviceExtensions.InvokeOnMainThreadAsync(async () => await _nativeNavigation.PushAsync(page, needShowAnimation));
        }

        /// <summary>
        /// The page is pushed before the completion source is handed over. A handler view model
        /// completes the source later, and the returned task waits until it does. Any other view
        /// model gets null at once.
        /// </summary>
        public async Task<object> NavigateToAsyncWithResult<TViewModel>(TViewModel viewModel, bool animated = true) where TViewModel : BaseViewModel
        {
            var resultCompletionSource = new TaskCompletionSource<object>();

            await DeviceExtensions.InvokeOnMainThreadAsync(async () => await NavigateToAsync(viewModel, animated));

            if (viewModel is INavigationResultHandler INavigationResultHandlerViewModel)
            {
                INavigationResultHandlerViewModel.SetCompletionSource(resultCompletionSource);
            }
            else
            {
                resultCompletionSource.TrySetResult(null);
            }

            var result = await resultCompletionSource.Task;

            return result;
        }

        /// <summary>
        /// The hardware back button goes through the current view model's GoBackCommand rather than
        /// popping the page directly. If the page's context is not a BasePageViewModel, nothing
        /// happens.
        /// </summary>
        public Task HardwarePopAsync()
        {
            if (CurrentPage.BindingContext is BasePageViewModel viewModel)
            {
                viewModel.GoBackCommand?.Execute(this);
            }
    
            return Task.CompletedTask;
        }

        public async Task PopAsync(bool animated = true)
        {
            await DeviceExtensions.InvokeOnMainThreadAsync(async () =>
            {
                var currentPage = await _nativeNavigation.PopAsync(animated);
                // Only the page that was actually removed receives OnPopped.
                if (currentPage is BaseContentPage baseContentPage)
                {
                    baseContentPage.OnPopped();
                }
            });
        }

        /// <summary>
        /// Searches from the bottom of the stack for the first page bound to TViewModel. If one is
        /// found, it pops one page at a time until that page is on top. For example, with the stack
        /// [A, B, C] and B matching, only C is popped. If no page matches, the top page is replaced
        /// with a newly resolved one.
        /// </summary>
        public async Task NavigateBackOrReplaceAsync<TViewModel>(bool needShowAnimation = true)
            where TViewModel : BaseViewModel
        {
            Page pageInStack = _nativeNavigation.NavigationStack.FirstOrDefault(
                page => page.BindingContext is TViewModel);

            if (pageInStack != null)
            {
                while (CurrentPage != pageInStack)
                {
                    await PopAsync(needShowAnimation);
                }
            }
            else
            {
                await ReplaceAsync<TViewModel>();
            }
        }

        public async Task NavigateBackAsync(object backNavigationData, bool needShowAnimation = true)
        {
            //if we are poping from a Modal, use right POP method
            if (_nativeNavigation.ModalStack.Any())
            {
                await DeviceExtensions.InvokeOnMainThreadAsync(async () =>
                    await _nativeNavigation.PopModalAsync(needShowAnimation));
            }
            else
            {
                await PopAsync(needShowAnimation);
            }

            //if we have a completion source it means some API call was awaiting for a result so lets return it
            if (_modalNavigationTaskCompletionSource != null)
            {
                _modalNavigationTaskCompletionSource.SetResult(backNavigationData);
                _modalNavigationTaskCompletionSource = null;
            }
        }

        /// <summary>
        /// Release is called on every handler view model in the stack, the root's included, before
        /// the pages above the root are popped.
        /// </summary>
        public async Task NavigateToRootAsync()
        {
            foreach (var page in _nativeNavigation.NavigationStack)
            {
                (page?.BindingContext as INavigationResultHandler)?.Release();
            }

            await DeviceExtensions.InvokeOnMainThreadAsync(async () => await _nativeNavigation.PopToRootAsync());
        }

        /// <summary>
        /// Resolves a new TViewModel from the container instead of taking one as an argument. With
        /// [Root, A], A is popped without animation and the new page is pushed, giving [Root, New].
        /// With [Root] only, a new NavigationPage becomes MainPage and _nativeNavigation is
        /// replaced, giving [New].
        /// </summary>
        private async Task ReplaceAsync<TViewModel>()
            where TViewModel : BaseViewModel
        {
            var page = await DependencyService.Container.ResolvePageForViewModelAsync<TViewModel>();
            if (page == null)
            {
                throw new ArgumentNullException(nameof(page), "View/Page not registered in IOC framework");
            }

            var viewModel = DependencyService.Container.Resolve<TViewModel>();
            page.BindingContext = viewModel;

            await DeviceExtensions.InvokeOnMainThreadAsync(async () =>
            {
                if (_nativeNavigation.NavigationStack.Count > 1)
                {
                    await PopAsync(false);
                    await _nativeNavigation.PushAsync(page);
                }
                else
                {
                    // Create the NavigationPage
                    var navigationPage = new NavigationPage(page);

                    // Set the Forms Main page (Hook it up to everything)
                    Xamarin.Forms.Application.Current.MainPage = navigationPage;

                    // Store our Navigation Service, since we're now done
                    _nativeNavigation = navigationPage.Navigation;
                }
            });
        }

        /// <summary>
        /// MainPage and _nativeNavigation are set together on the main thread, so the stored
        /// navigation always belongs to the page being shown.
        /// </summary>
        private async Task<Page> SetupRootPageAsync<TViewModel>(TViewModel viewModel)
            where TViewModel : BaseViewModel
        {
            // Find our registered page
            var initialPage = await DependencyService.Container.ResolvePageForViewModelAsync<TViewModel>();

            if (initialPage == null)
            {
                throw new ArgumentNullException(nameof(initialPage), "View/Page not registered in IOC framework");
            }

            // Set the Viewmodel as the page's BindingContext
            initialPage.BindingContext = viewModel;

            return await DeviceExtensions.InvokeOnMainThreadAsync(async () =>
            {
                var page = new NavigationPage(initialPage);

                Xamarin.Forms.Application.Current.MainPage = page;

                // Store our Navigation Service, since we're now done
                _nativeNavigation = page.Navigation;

                return initialPage;
            });
        }

        /// <summary>
        /// Pushes the new page before removing the previous top page, so the old page stays
        /// underneath until the new one is shown. If the stack is empty, nothing is pushed.
        /// </summary>
        public async Task PushAndReplaceAsync<TViewModel>(TViewModel viewModel)
            where TViewModel : BaseViewModel
        {
            // Find our registered page
            var page = await DependencyService.Container.ResolvePageForViewModelAsync<TViewModel>();

            if (page == null)
            {
                throw new ArgumentNullException(nameof(page), "View/Page not registered in IOC framework");
            }

            // Set the Viewmodel as the page's BindingContext
            page.BindingContext = viewModel;

            if (_nativeNavigation.NavigationStack.Any())
            {
                await DeviceExtensions.InvokeOnMainThreadAsync(async () =>
                {
                    // The top page is captured before the push, because after the push Last()
                    // would return the new page.
                    var currentPage = _nativeNavigation.NavigationStack.Last();
                    await _nativeNavigation.PushAsync(page);
                    _nativeNavigation.RemovePage(currentPage);
                });
            }
        }

        /// <summary>
        /// Removes every page except the one on top and calls OnPopped on each removed page, so [A,
        /// B, C] becomes [C]. The pages are copied into a list first, so the removal loop does not
        /// enumerate the stack it is changing.
        /// </summary>
        public void ClearNavigationStackBeforeCurrentPage()
        {
            DeviceExtensions.InvokeOnMainThreadIfRequired(() =>
            {
                var navigationStack = _nativeNavigation.NavigationStack;

                if (navigationStack.Count > 1)
                {
                    var pagesToRemove = navigationStack
                        .Where(p => p != CurrentPage)
                        .ToList();
                    foreach (var page in pagesToRemove)
                    {
                        if (page is BaseContentPage baseContentPage)
                        {
                            baseContentPage.OnPopped();
                        }

                        _nativeNavigation.RemovePage(page);
                    }
                }
            });
        }
    }
}
