/*
 * Gets the start page strategy from StartPageStrategyProvider and runs its Init, keeping a flag
 * that reports repeat calls to analytics.
 */
using Dralevik.Mobile.Helpers;
using Dralevik.Mobile.Helpers.StartPageStrategies;

namespace Dralevik.Mobile.Services
{
    public class StartPageInitializer
    {
        private bool _isInitialized;
        
        public void Initialize()
        {
            // A repeat call is only reported; the strategy is still fetched and initialized again
            // below.
            if (_isInitialized)
            {
                AnalyticsService.TrackException(
                    $"{nameof(StartPageInitializer)} has already been initialized.",
                    nameof(Initialize));
            }
            
            var provider = new StartPageStrategyProvider();
            StartPageStrategy strategy = provider.Get();
            strategy.Init();
            
            _isInitialized = true;
        }
    }
}
