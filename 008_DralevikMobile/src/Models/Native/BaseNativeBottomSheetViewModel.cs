using System.Threading.Tasks;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Interfaces.Native;
using Dralevik.Mobile.Interfaces.Platform;
using Dralevik.Mobile.Resources;
using Dralevik.Mobile.ViewModels.Base;
using DependencyService = Dralevik.Mobile.Services.DependencyService;

namespace Dralevik.Mobile.Models.Native
{
    /// <summary>
    /// Base for the view models of the views shown inside a native bottom sheet; the sheet's own
    /// navigation service moves between those views.
    /// </summary>
    public abstract class BaseNativeBottomSheetViewModel : ExtendedBindableObject
    {
        #region Services

        protected INativeDialogPresenter DialogPresenter => DependencyService.Container.Resolve<INativeDialogPresenter>();

        protected ISharedPreferences SharedPreferences => DependencyService.Container.Resolve<ISharedPreferences>();

        protected IAuthorizationService AuthorizationService => DependencyService.Container.Resolve<IAuthorizationService>();

        #endregion

        #region Properties

        public IExtensionNavigationService NavigationService { get; }

        #endregion

        #region Constructors

        protected BaseNativeBottomSheetViewModel(IExtensionNavigationService navigationService)
        {
            NavigationService = navigationService;
        }

        #endregion

        #region Methods

        /// <summary>
        /// A signed-out user is told to open the app and the sheet is closed, since nothing in it
        /// works without an account.
        /// </summary>
        protected async Task<bool> CheckIsUserLoggedInAsync()
        {
            var isLoggedIn = await AuthorizationService.CheckIsUserLoggedInAsync();
            if (!isLoggedIn)
            {
                await DialogPresenter.ShowAlertAsync(AppResources.ExtensionOpenAppText, AppResources.ExtensionNotLoggedInError, AppResources.Ok);
                NavigationService?.CloseBottomSheet(PopupResult.Close);
            }

            return isLoggedIn;
        }

        /// <summary>
        /// Called by the sheet before it pops the current view; overrides hand their result back
        /// first and then call the base to track the tap.
        /// </summary>
        public virtual void OnBackButtonPressed()
        {
            TrackClickEvent("back", "header");
        }

        #endregion
    }
}
