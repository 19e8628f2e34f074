/*
 * Chooses the start-up page strategy from three facts read once when the provider is built: first
 * launch ever, walkthrough finished, and a logged-in user.
 */
using Dralevik.Mobile.Helpers.StartPageStrategies;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Services;
using System;
using Xamarin.Essentials;

namespace Dralevik.Mobile.Helpers
{
    public class StartPageStrategyProvider
    {
        private readonly Func<bool> _getStartedPageCondition;
        private readonly Func<bool> _mainPageCondition;
        private readonly Func<bool> _walkthroughPageCondition;

        public StartPageStrategyProvider()
        {
            var sharedPreferences = DependencyService.Container.Resolve<ISharedPreferences>();
            var authorizationService = DependencyService.Container.Resolve<IAuthorizationService>();

            var isFirstLaunchEver = VersionTracking.IsFirstLaunchEver;
            var isOnboardingFinished = sharedPreferences.OnboardingWalkthroughFinished;
            // The login check is waited on synchronously through Result, so the constructor blocks
            // until it completes.
            var hasUser = authorizationService.CheckIsUserLoggedInAsync().Result;

            // The lambdas return values captured above, so Get sees the state at construction
            // time, not later changes.
            _getStartedPageCondition = () => isFirstLaunchEver;
            _mainPageCondition = () => hasUser;
            _walkthroughPageCondition = () => !isOnboardingFinished;
        }

        /// <summary>
        /// The order sets priority. A logged-in user gets the main page even on first launch.
        /// Without a user, first launch wins over an unfinished walkthrough, and the authorization
        /// page is the fallback.
        /// </summary>
        public StartPageStrategy Get()
        {
            if (_mainPageCondition())
            {
                return new MainPageStrategy();
            }
            if (_getStartedPageCondition())
            {
                return new GetStartedPageStrategy();
            }
            if (_walkthroughPageCondition())
            {
                return new WalkthroughPageStrategy();
            }

            return new MainAuthorizationPageStrategy();
        }
    }
}
