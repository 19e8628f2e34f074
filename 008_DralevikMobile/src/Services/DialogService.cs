/*
 * Shows popups, native alerts and a please-wait overlay on the page at the top of the main page's
 * navigation stack, and only when that page is a BaseContentPage. Popup views are resolved from
 * the DependencyService container for a view model type, then bound to the supplied view model and
 * handed to that page. The please-wait overlay is tracked through a single field, so a later close
 * or a newer show call supersedes an earlier one.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Interfaces.Services;
using Dralevik.Mobile.Pages;
using Dralevik.Mobile.Popups;
using Dralevik.Mobile.Popups.Base;
using Dralevik.Mobile.Popups.InAppBrowserPopups;
using Dralevik.Mobile.ViewModels.Popups;
using Xamarin.Essentials;
using Xamarin.Forms;
using ScreenNameAttributeExtensions = Dralevik.Mobile.Extensions.ScreenNameAttributeExtensions;
using View = Xamarin.Forms.View;

namespace Dralevik.Mobile.Services
{
    public class DialogService : IDialogService
    {
        private PleaseWaitViewModel _pleaseWaitViewModel;

        /// <inheritdoc/>
        public async Task<TResult> ShowPopup<TResult, TViewModel>(TViewModel popupViewModel, bool expandHorizontally = true, bool expandVertically = true)
        where TResult : struct
        where TViewModel : BasePopupViewModel<TResult>
        {
            // Stays default(TResult), e.g. false for bool, when the resolved view is not a
            // BasePopup<TResult> or the top page is not a BaseContentPage, so nothing is shown.
            TResult result = default;

            var popupView = await DependencyService.Container.ResolveViewForViewModelAsync<TViewModel>();
            if (popupView is BasePopup<TResult> basePopup)
            {
                basePopup.BindingContext = popupViewModel;

                if (Application.Current?.MainPage.Navigation.NavigationStack.Last() is BaseContentPage contentPage)
                {
                    result = await basePopup.ShowAsync(contentPage, expandHorizontally, expandVertically);
                }
            }

            return result;
        }

        /// <summary>
        /// Returns the binding context of the topmost child of the page's root Grid that is bound
        /// to a TViewmodel, or null when there is no such child or the content is not a Grid; a
        /// non-null result means such a popup is on screen.
        /// </summary>
        public object IsPopupActive<TViewmodel>()
        {
            if (Application.Current?.MainPage.Navigation.NavigationStack.Last() is BaseContentPage contentPage &&
                contentPage.Content is Grid grid)
            {
                return grid.Children.LastOrDefault(c => c.BindingContext is TViewmodel)?.BindingContext;
            }

            return default;
        }

        public async Task ShowNativePopup(string title, string message, string cancel)
        {
            if (Application.Current?.MainPage.Navigation.NavigationStack.Last() is BaseContentPage page)
            {
                await page.DisplayAlert(title, message, cancel);
            }
        }

        /// <summary>
        /// Being async void, callers cannot await it, and the view appears only after container
        /// resolution completes.
        /// </summary>
        public async void ShowPleaseWaitView(bool indicatorVisibility = false)
        {
            var viewModel = new PleaseWaitViewModel() { IsIndicatorVisible = indicatorVisibility };
            // The field is set before the await: if ClosePleaseWaitView or another show runs
            // during resolution, the field no longer equals this view model and the check below
            // drops this show, e.g. show A, then close, leaves null ≠ A, so A is never displayed.
            _pleaseWaitViewModel = viewModel;

            var popupView = await DependencyService.Container.ResolveViewForViewModelAsync<PleaseWaitViewModel>();

            if (popupView is PleaseWaitView basePopup && _pleaseWaitViewModel == viewModel)
            {
                basePopup.BindingContext = viewModel;

                if (Application.Current?.MainPage.Navigation.NavigationStack.Last() is BaseContentPage contentPage)
                {
                    basePopup.Show(contentPage);
                }
            }
        }

        public void ClosePleaseWaitView()
        {
            if (_pleaseWaitViewModel != null)
            {
                // Clearing IsBusy is the only signal sent to the shown overlay, and resetting the
                // field makes a repeated close do nothing.
                _pleaseWaitViewModel.IsBusy = false;
                _pleaseWaitViewModel = null;
            }
        }

        public async Task ShowItemSavedPopup(int? tagId)
        {
            // Built directly rather than resolved from the container.
            var popupView = new ItemSavedPopupView(null)
            {
                BindingContext = new ItemSavedPopupViewModel(tagId)
            };

            if (Application.Current?.MainPage.Navigation.NavigationStack.Last() is BaseContentPage contentPage)
            {
                await popupView.Show(contentPage, 2000);
            }
        }

        public void ShowViewPopup(View view, bool trackScreen = true)
        {
            // Unlike the other methods, this one does not guard against a null
            // Application.Current.
            var currentPage = Application.Current.MainPage.Navigation.NavigationStack.Last();

            if (currentPage is BaseContentPage contentPage)
            {
                if (trackScreen)
                {
                    view.TrackScreenName(ScreenType.Popup);
                }

                // Adding the view is dispatched to the main thread, so it may appear after this
                // method returns.
                Device.BeginInvokeOnMainThread(() =>
                {
                    contentPage.AddView(view, true, true);
                });
            }
        }
    }
}
