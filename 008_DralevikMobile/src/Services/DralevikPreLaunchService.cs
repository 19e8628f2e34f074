/*
 * Shows the pre-launch sign-up flow. It loads the user profile and, when the profile has no
 * PrelaunchPlan, offers either a guest or a registered-user bottom sheet. It then shows a thanks
 * sheet if that step ended with Ok.
 */
using System;
using System.Threading.Tasks;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Interfaces.Managers;
using Dralevik.Mobile.Interfaces.Services;
using Dralevik.Mobile.ViewModels.Popups;
using Dralevik.Mobile.Resources;

namespace Dralevik.Mobile.Services
{
    public static class DralevikPreLaunchService
    {
        public static async Task ShowPopup()
        {
            var userProfileManager = DependencyService.Container.Resolve<IUserProfileManager>();
            var dialogService = DependencyService.Container.Resolve<IDialogService>();
            // Starts as Ok so that a user who already has a plan skips both sign-up sheets and
            // goes straight to the thanks sheet.
            var popupResult = PopupResult.Ok;

            var profileDetails = await userProfileManager.GetUserProfileAsync(false, false);

            // Captured before any sheet is shown, so the thanks title reflects the state on entry:
            // a user who already had a plan sees the waiting-list title, and one who just accepted
            // a sheet sees the thank-you title.
            var userHasPreLaunch = profileDetails.PrelaunchPlan != null;

            if(!userHasPreLaunch)
            {
                // Guests get their own sheet; every other profile without a plan gets the regular
                // one.
                if (profileDetails.Guest)
                {
                    var viewModel = new DralevikPlusPreLaunchGuestBottomSheetViewModel();
                    popupResult = await dialogService.ShowPopup<PopupResult, DralevikPlusPreLaunchGuestBottomSheetViewModel>(viewModel, true, true);
                }
                else
                {
                    var viewModel = new DralevikPlusPreLaunchBottomSheetViewModel();
                    popupResult = await dialogService.ShowPopup<PopupResult, DralevikPlusPreLaunchBottomSheetViewModel>(viewModel, true, true);
                }
            }

            if (popupResult == PopupResult.Ok)
            {
                await dialogService.ShowPopup<PopupResult, DralevikPlusThanksBottomSheetViewModel>(new DralevikPlusThanksBottomSheetViewModel
                {
                    Title = userHasPreLaunch ? AppResources.YouAreOnTheWaitingList : AppResources.ThankYou
                }, true, true);
            }
        } 
    }
}
