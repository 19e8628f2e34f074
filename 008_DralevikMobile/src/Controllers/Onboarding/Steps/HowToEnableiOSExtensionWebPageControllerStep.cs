/*
 * iOS onboarding step that shows how to enable the extension, choosing by device and feature
 * configuration between an in-app web view and the external browser. It logs a page_view analytics
 * event with the chosen strategy and then waits on a TaskCompletionSource. The in-app paths
 * complete it themselves, while the browser path leaves it pending until OnResumeAsync is called
 * on app resume, which the controller arranges by subscribing this step as a resume handler.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Dralevik.Mobile.Controllers.Base;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Interfaces.Handlers;
using Dralevik.Mobile.Interfaces.Platform;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.Services.ConfigurationFeatures;
using Xamarin.Forms;
using DependencyService = Dralevik.Mobile.Services.DependencyService;

namespace Dralevik.Mobile.Controllers.Onboarding.Steps
{
    public class HowToEnableiOSExtensionWebPageControllerStep : ControllerStep,
                                                                IAppResumeHandler
    {
        private const string _demoStepName = "how_to_enable_iOS_extension_web_page";

        /// <summary>
        /// Created fresh on each ExecuteAsync; completing it releases the await at the end of
        /// ExecuteAsync.
        /// </summary>
        private TaskCompletionSource<bool> _openDralevikRelativeLinkInBrowserTaskCompletionSource;

        private WebBrowserLauncher WebBrowserLauncher => DependencyService.Container.Resolve<WebBrowserLauncher>();

        private FeaturesConfigurationService FeaturesConfigurationService =>
            DependencyService.Container.Resolve<FeaturesConfigurationService>();

        private ISafariWebViewService SafariWebViewService =>
            DependencyService.Container.Resolve<ISafariWebViewService>();
        private HowToEnableStrategy _mode;

        /// <summary>
        /// True once ExecuteAsync has begun and _mode is Redirect, which the browser path sets.
        /// </summary>
        public bool CanBeInvoked =>
            _openDralevikRelativeLinkInBrowserTaskCompletionSource != null
            && _mode == HowToEnableStrategy.Redirect;

        public HowToEnableiOSExtensionWebPageControllerStep(int index)
            : base(index)
        {
        }

        public override async Task ExecuteAsync()
        {
            _openDralevikRelativeLinkInBrowserTaskCompletionSource = new TaskCompletionSource<bool>();

            var howToEnableSettings = await FeaturesConfigurationService.GetFeatureAsync<HowToEnableModel>();

            var alooma_paylod = new Dictionary<string, string>();

            // Tablets always use the in-app web view, whatever strategy is configured.
            if (Device.Idiom == TargetIdiom.Tablet)
            {
                alooma_paylod["how_to_enable_strategy"] = "how_to_enable_inapp";
                await SafariWebViewService.LaunchSafariWebViewAsync("https://www.shopapp.example/app-demo?tablet");
                _openDralevikRelativeLinkInBrowserTaskCompletionSource.TrySetResult(true);
            }

            else if (howToEnableSettings == null ||
                     howToEnableSettings.Strategy == HowToEnableStrategy.Redirect ||
                     howToEnableSettings.Strategy == HowToEnableStrategy.Show)
            {
                // A missing feature configuration, Redirect and Show all take this path; nothing
                // completes the task here, so the step waits for the app to resume after the
                // browser has been opened.
                alooma_paylod["how_to_enable_strategy"] = "how_to_enable_redirect";
                _mode = HowToEnableStrategy.Redirect;
                WebBrowserLauncher.OpenLinkInBrowser("app-demo", false);
            }
            else if (howToEnableSettings.Strategy == HowToEnableStrategy.InApp)
            {
                alooma_paylod["how_to_enable_strategy"] = "how_to_enable_inapp";

                await SafariWebViewService.LaunchSafariWebViewAsync($"https://www.shopapp.example/app-demo?move");
                _openDralevikRelativeLinkInBrowserTaskCompletionSource.TrySetResult(true);
            }

            // Logged before the wait; if the configured strategy matches none of the branches, the
            // payload is empty and the task is not completed within this method.
            AnalyticsService.Instance.LogAloomaEvent("page_view", "how_to_enable_onboarding",false, alooma_paylod);

            await _openDralevikRelativeLinkInBrowserTaskCompletionSource.Task;
        }


        public Task OnResumeAsync()
        {
            _openDralevikRelativeLinkInBrowserTaskCompletionSource.TrySetResult(true);
            return Task.CompletedTask;
        }
    }
}
