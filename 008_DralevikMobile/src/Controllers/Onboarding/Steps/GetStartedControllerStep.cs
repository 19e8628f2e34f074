/*
 * Onboarding step that shows a get-started popup, plays a tutorial video if the user accepts, and
 * then reports the tutorial as finished to the onboarding service. The flag passed at construction
 * picks between the first and the second set of texts and videos. A null service response marks
 * the step as failed; otherwise the local settings are flagged as onboarding finished.
 */
using System.Threading.Tasks;
using Dralevik.Mobile.Controllers.Base;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Interfaces.Platform;
using Dralevik.Mobile.Interfaces.Services;
using Dralevik.Mobile.Resources;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.Storage.Interfaces;
using Dralevik.Mobile.ViewModels.Popups;
using Xamarin.Forms;
using DependencyService = Dralevik.Mobile.Services.DependencyService;

namespace Dralevik.Mobile.Controllers.Onboarding.Steps
{
    public class GetStartedControllerStep : ControllerStep
    {
        /// <summary>
        /// True for the first step on iOS, false for the closing step that every platform runs.
        /// </summary>
        private readonly bool _isFirstController;

        private IApplicationLauncher ApplicationLauncher =>
            DependencyService.Container.Resolve<IApplicationLauncher>();

        private IOnboardingService OnboardingService =>
            DependencyService.Container.Resolve<IOnboardingService>();

        private IDialogService DialogService => DependencyService.Container.Resolve<IDialogService>();

        private ISettingsRepository SettingsRepository =>
            DependencyService.Container.Resolve<ISettingsRepository>();

        public GetStartedControllerStep(int index,
                                        bool isFirstController)
            : base(index)
        {
            _isFirstController = isFirstController;
        }

        public override async Task ExecuteAsync()
        {
            var result = await DialogService.ShowPopup<PopupResult, GetStartedPopupViewModel>(
                             new GetStartedPopupViewModel
                             {
                                 Title = _isFirstController
                                     ? AppResources.OnboardingGetStartedTitle1
                                     : AppResources.OnboardingGetStartedTitle2,
                                 Message = _isFirstController
                                     ? AppResources.OnboardingGetStartedText1
                                     : AppResources.OnboardingGetStartedText2,
                                 ButtonText = _isFirstController
                                     ? AppResources.OnboardingGetStartedButton1
                                     : AppResources.OnboardingGetStartedButton2,
                                 IsVisibleCloseButton = true,
                             }, true, true);

            // Any result other than Ok, such as closing the popup, skips the video but still runs
            // the finish call below.
            if (result == PopupResult.Ok)
            {
                await ApplicationLauncher.OpenVideoFileAsync(
                    _isFirstController ? "how_to_enable_button.mp4" : "how_to_save.mp4");
            }

            // The runtime platform string is sent as is; this call runs for both variants, so on
            // iOS it happens twice in one full run.
            var onboardingInfoResponse = await OnboardingService.FinishTutorialAsync(Device.RuntimePlatform);

            // OnboardingController folds this flag into IsSuccess; ContinueExecution stays true,
            // so a failure here does not stop the sequence.
            IsSomeWentWrong = onboardingInfoResponse == null;

            if (!IsSomeWentWrong)
            {
                var settings = await SettingsRepository.FirstAsync();
                if (settings != null)
                {
                    settings.OnboardingFinished = true;
                    await SettingsRepository.UpdateAsync(settings);
                }
            }
        }
    }
}
