/*
 * Gives pages a back command that navigates back at most once per view model, and lets a native
 * swipe-back reuse the same tracking path without navigating a second time.
 * InvokeGoBackCommandFromSwipe finds the view model bound to the current page and forwards the
 * call to it when it is not this one.
 */
using System.Threading.Tasks;
using System.Windows.Input;
using Dralevik.Mobile.Interfaces.Handlers;
using Dralevik.Mobile.Services;
using Xamarin.Forms;

namespace Dralevik.Mobile.ViewModels.Base
{
    public abstract class BasePageViewModel : BaseNavigationViewModel
    {
        #region Fields

        /// <summary>
        /// Set on the first back request and never cleared here, so later taps or swipes are
        /// ignored.
        /// </summary>
        private bool _isGoBackCalled;

        /// <summary>
        /// True when the platform already removed the page by swipe, so NavigateBackAsync is
        /// skipped to avoid going back twice.
        /// </summary>
        private bool _userNativeSwipeBack;

        #endregion

        #region Properties

        private ICommand _goBackCommand;
        public ICommand GoBackCommand => _goBackCommand ?? (_goBackCommand = new AsyncCommand(OnGoBackCommandAsync));

        #endregion

        #region Methods

        protected virtual async Task OnGoBackCommandAsync()
        {
            if (!_isGoBackCalled)
            {
                _isGoBackCalled = true;

                TrackBackClick();

                if (!_userNativeSwipeBack)
                {
                    await NavigationService.NavigateBackAsync();
                }
            }
        }
        
        public async Task InvokeGoBackCommandFromSwipe()
        {
            var bindingContext = NavigationService?.CurrentPage?.BindingContext;

            if (bindingContext == this)
            {
                if (!_isGoBackCalled)
                {
                    _userNativeSwipeBack = true;
                    await OnGoBackCommandAsync();
                }
            }
            else if (bindingContext is BasePageViewModel viewModel)
            {
                await viewModel.InvokeGoBackCommandFromSwipe();
            }
        }

        protected void TrackBackClick()
        {
            TrackClickEvent("back", "header");
        }
        
        public virtual void OnLockScreen() { }
        
        #endregion
    }
}
