/*
 * Starts on the walkthrough page once the GetStartedFeatureModel lookup from the configuration
 * service completes. Init is async void, so its caller returns before navigation is set.
 */
using Dralevik.Mobile.Services;
using Dralevik.Mobile.Services.ConfigurationFeatures;
using Dralevik.Mobile.Services.ConfigurationFeatures.LocalFeatures.Models;
using Dralevik.Mobile.ViewModels.Base;
using Dralevik.Mobile.ViewModels.Onboarding;

namespace Dralevik.Mobile.Helpers.StartPageStrategies
{
    public class WalkthroughPageStrategy : StartPageStrategy
    {
        public override async void Init()
        {
            var feature = await DependencyService.Container.Resolve<FeaturesConfigurationService>()
                .GetFeatureAsync<GetStartedFeatureModel>();

            // Whether the feature exists is all that matters here; its contents are not read.
            var isNewOnboarding = feature != null;

            NavigationService.Init<WalkthroughViewModel>(new WalkthroughViewModel(isNewOnboarding));
        }
    }
}
