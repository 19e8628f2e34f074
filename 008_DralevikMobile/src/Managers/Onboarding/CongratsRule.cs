/*
 * Decides when to show the congratulation popup after items are saved, and shows it. Guests are
 * offered an account; on acceptance they go to the guest-conversion page and ContinueExecution
 * stops later rules, while registered users may be sent to the Stores tab. After either popup the
 * server is told it was viewed, and the local settings and guest save counter are updated so the
 * guest popup returns only after another five saves.
 */
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Models.ResponseModels.Onboarding;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Helpers;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Interfaces.Managers;
using Dralevik.Mobile.Interfaces.Services;
using Dralevik.Mobile.Pages;
using Dralevik.Mobile.Resources;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.Storage.Models;
using Dralevik.Mobile.ViewModels.Authorizations;
using Dralevik.Mobile.ViewModels.Popups;
using System.Threading.Tasks;
using Xamarin.Forms;
using DependencyService = Dralevik.Mobile.Services.DependencyService;

namespace Dralevik.Mobile.Managers.Onboarding
{
    public class CongratsRule : BaseRule
    {
        /// <summary>
        /// Step size of the guest milestones; the guest popup reappears each time this many more
        /// items have been saved.
        /// </summary>
        private const int NUMBER_OF_SAVED_ITEMS = 5;
        private readonly string _ruleName = "congrats";
        /// <summary>
        /// Set while InvokeAsync is showing a popup, so IsValidAsync refuses to fire the rule again
        /// until the popup closes.
        /// </summary>
        private bool _popupIsOpened;

        private INavigationService NavigationService => DependencyService.Container.Resolve<INavigationService>();

        private IUserProfileManager UserProfileManager => DependencyService.Container.Resolve<IUserProfileManager>();

        private IOnboardingService OnboardingService => DependencyService.Container.Resolve<IOnboardingService>();

        private TabbedPageHelper TabbedPageHelper => DependencyService.Container.Resolve<TabbedPageHelper>();

        private ISharedPreferences SharedPreferences => DependencyService.Container.Resolve<ISharedPreferences>();

        public override async Task<bool> IsValidAsync()
        {
            if (_popupIsOpened)
            {
                return false;
            }

            var settings = await SettingsRepository.FirstAsync();
            if (settings == null)
            {
                return false;
            }

            // A guest counter left over from earlier milestones is cleared once the saved count
            // drops below five, so the next milestone counts from zero again.
            if (settings.SavedItemsCounter < NUMBER_OF_SAVED_ITEMS &&
                SharedPreferences.GuestCountOfSavedTags != 0)
            {
                SharedPreferences.GuestCountOfSavedTags = 0;
            }

            // Valid either for a guest whose saves since the last marked milestone reach five (12
            // saved with counter 5 gives 7), or for anyone with at least one save who has not yet
            // seen the popup.
            return !_popupIsOpened && ((settings.SavedItemsCounter > 0 &&
                                        settings.SavedItemsCounter - SharedPreferences.GuestCountOfSavedTags >= NUMBER_OF_SAVED_ITEMS &&
                                        settings.IsGuest) ||
                                       (settings.SavedItemsCounter >= 1 && !settings.CongratsViewedBefore));
        }

        public override async Task InvokeAsync()
        {
            // Set before the first await, so an IsValidAsync call that arrives meanwhile already
            // sees the popup as open.
            _popupIsOpened = true;
            var settings = await SettingsRepository.FirstAsync();
            if (settings == null)
            {
                return;
            }

            if (settings.IsGuest)
            {
                var result = await DialogService.ShowPopup<PopupResult, CongratulationConvertPopupViewModel>(
                    new CongratulationConvertPopupViewModel
                    {
                        AnimationSource = AnimationSourceProvider.GoodAnimationSource,
                        Title = AppResources.OnboardingCongratsItemSavedCongratsText,
                        Message = AppResources.OnboardingCongratsItemSavedCompleteRegistrationText,
                        OkButtonText = AppResources.SignUpCreateAccountText,
                        CancelButtonText = AppResources.NoThanks
                    }, true);
                _popupIsOpened = false;
                if (result == PopupResult.Ok)
                {
                    var userProfile = await UserProfileManager.GetUserProfileAsync();
                    if (userProfile != null)
                    {
                        var gender = userProfile.Gender.GetValue(Gender.NotDefined);
                        await NavigationService.NavigateToAsync<ConvertFromGuestViewModel>(new ConvertFromGuestViewModel
                        {
                            SelectedGender = gender,
                            GuestUserId = userProfile.Id,
                            IsMerge = true
                        }, true);
                        ContinueExecution = false;
                    }
                }
            }
            else
            {
                var result = await DialogService.ShowPopup<PopupResult, CongratulationPopupViewModel>(
                    new CongratulationPopupViewModel
                    {
                        AnimationSource = AnimationSourceProvider.CongratulationAnimationSource,
                        Title = AppResources.OnboardingCongratsItemSavedCongratsText,
                        Message = AppResources.OnboardingCongratsItemSavedNotifyText,
                        ButtonText = AppResources.OnboardingCongratsItemSavedContinueShoppingText
                    }, true);
                _popupIsOpened = false;
                // The tab switch is skipped when the popup was shown over the in-app browser,
                // which leaves the user on that page.
                if (result == PopupResult.Ok && !(NavigationService.CurrentPage is WebBrowserPage))
                {
                    TabbedPageHelper.SetSelectedTab(TabType.Stores);
                }
            }

            // Runs for both popup kinds and whatever the user chose, including after the guest has
            // been sent to the conversion page.
            await MarkCongratsPopupViewedAsync(settings);
        }

        private async Task MarkCongratsPopupViewedAsync(Settings settings)
        {
            var response = await OnboardingService.MarkCongratsPopupAsViewedAsync(Device.RuntimePlatform);
            // Local state changes only when the server call returns a response; otherwise
            // CongratsViewedBefore stays false and the popup can show again.
            if (response != null)
            {
                settings.CongratsViewedBefore = true;
                // Rounds the saved count down to a multiple of five (12 gives 10), so IsValidAsync
                // next fires for a guest at 15 saves.
                SharedPreferences.GuestCountOfSavedTags = settings.SavedItemsCounter - settings.SavedItemsCounter % NUMBER_OF_SAVED_ITEMS;
                await SettingsRepository.UpdateAsync(settings);
            }
        }
    }
}
