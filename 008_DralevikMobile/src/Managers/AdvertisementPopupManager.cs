/*
 * Shows one popup advertisement when the app resumes. The first advertisement returned for the
 * popup type is displayed, and an Ok result passes its redirect data to AdvertisementHelper.
 * CanBeInvoked limits showing to when no login or sign-up page is on the navigation stack and more
 * than a day has passed since the stored display time. _isPopupShown is the state that keeps
 * overlapping resumes from starting a second request or popup.
 */
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Helpers;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Interfaces.Handlers;
using Dralevik.Mobile.Interfaces.Services;
using Dralevik.Mobile.Pages;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.Services.API;
using Dralevik.Mobile.ViewModels.Popups;
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using DependencyService = Dralevik.Mobile.Services.DependencyService;

namespace Dralevik.Mobile.Managers
{
    public class AdvertisementPopupManager : IAppResumeHandler
    {
        private bool _isPopupShown;
        private readonly Type[] _excludedTypes = new Type[]
        {
            typeof(LoginPage),
            typeof(SignUpPage)
        };

        private IDialogService DialogService => DependencyService.Container.Resolve<IDialogService>();

        private ISharedPreferences SharedPreferences => DependencyService.Container.Resolve<ISharedPreferences>();

        private AdvertisementAPIService AdvertisementAPIService => DependencyService.Container.Resolve<AdvertisementAPIService>();

        public bool CanBeInvoked
        {
            get
            {
                // Every page on the stack is checked, not only the top one, so a login page buried
                // under other pages still blocks the popup.
                bool isCurrentPageExcluded = Application.Current.MainPage.Navigation.NavigationStack.Any(p => _excludedTypes.Contains(p.GetType()));
                
                // The stored time is converted to local time before one day is added. For example,
                // a popup shown Monday at 10:00 allows the next one only after Tuesday at 10:00.
                return !isCurrentPageExcluded && DateTime.Now > SharedPreferences.AdvertisementPopupDisplayDateTime.ToLocalTime().AddDays(1);
            }
        }

        public async Task OnResumeAsync()
        {
            if (!_isPopupShown)
            {
                // The flag is set before the first await, so a resume that arrives during the
                // fetch or while the popup is open returns immediately.
                _isPopupShown = true;

                var result = await Task.Run(async () =>
                    await AdvertisementAPIService.GetAdvertisementsAsync(AdvertisementType.Popup.GetMemberValue()));

                // A null or empty Data list shows nothing and leaves the stored display time
                // unchanged.
                var advertisement = result.Data?.FirstOrDefault();
                if (advertisement is not null)
                {
                    // The time is saved before the popup opens, so a popup that is dismissed still
                    // counts toward the one-day wait.
                    SharedPreferences.AdvertisementPopupDisplayDateTime = DateTime.Now;

                    var popupResult = await DialogService.ShowPopup<PopupResult, AdvertisementPopupViewModel>(
                        new AdvertisementPopupViewModel
                        {
                            ImageUrl = advertisement.PopupImageUrl,
                            IsVisibleCloseButton = true
                        }, true);

                    // Only an Ok result follows the redirect; any other result only closes the
                    // popup.
                    if (popupResult == PopupResult.Ok)
                        await AdvertisementHelper.HandleRedirectAsync(advertisement.PopupRedirectUrl, SharedPreferences.UserId, advertisement.Id, advertisement.RuleName, advertisement.Stake);
                }

                _isPopupShown = false;
            }
        }
    }
}
