/*
 * First-run screen with two routes. Get Started looks up the GetStartedFeatureModel feature and
 * opens the walkthrough with a flag saying whether it was found. Sign in opens a login page marked
 * as coming from here. IsLoading stays true for the whole feature lookup and navigation, and the
 * finally block clears it even if either one throws.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.Services.ConfigurationFeatures;
using Dralevik.Mobile.Services.ConfigurationFeatures.LocalFeatures.Models;
using Dralevik.Mobile.ViewModels.Authorizations;
using Dralevik.Mobile.ViewModels.Base;
using Dralevik.Mobile.ViewModels.Onboarding;

namespace Dralevik.Mobile.ViewModels
{
    public class GetStartedViewModel : BaseStartViewModel
    {
        private ICommand _getStartedCommand;
        private ICommand _openLoginCommand;
        private bool _isLoading;

        public bool IsLoading
        {
            get => _isLoading;
            set => SetField(ref _isLoading, value);
        }

        public ICommand GetStartedCommand =>
            _getStartedCommand ??= new AsyncCommand(OnGetStartedCommandAsync);

        public ICommand OpenLoginCommand =>
            _openLoginCommand ??= new AsyncCommand(OnOpenLoginCommandAsync);

        private async Task OnGetStartedCommandAsync()
        {
            try
            {
                IsLoading = true;
                var featuresConfigurationService =
                    DependencyService.Container.Resolve<FeaturesConfigurationService>();
                var newOnboardingFeature =
                    await featuresConfigurationService.GetFeatureAsync<GetStartedFeatureModel>();
                // Any non-null feature model counts as enabled; a null result means the
                // walkthrough is opened with the flag off.
                var isNewOnboardingFeatureEnabled = newOnboardingFeature != null;
                await NavigationService.NavigateToAsync<WalkthroughViewModel>(
                    new WalkthroughViewModel(isNewOnboardingFeatureEnabled));

                // Tracked only after navigation returns; the flag is sent lowercased, as "true" or
                // "false".
                TrackClickEvent("get_started_onboarding", new Dictionary<string, string>()
                {
                    {"new_onboarding", isNewOnboardingFeatureEnabled.ToString().ToLower()},
                });
            }
            finally
            {
                IsLoading = false;
            }
        }

        private async Task OnOpenLoginCommandAsync()
        {
            TrackClickEvent("sign_in");
            // The flag is set on the new login instance before navigation, so it is already in
            // place when the login page starts.
            await NavigationService.NavigateToAsync<LoginViewModel>(new LoginViewModel
            {
                FromGetStartedPage = true
            });
        }
    }
}
