/*
 * Registers the Android implementations of the app's platform interfaces with the dependency
 * container through RegisterSingle, then wires a second set of API clients and services by hand,
 * most of them under the key "extension". The factory lambdas receive the container as c and make
 * their Resolve calls through it when invoked. Each API client in the second group is built on a
 * WebClient that carries an ExtensionExecutionStrategy. The services above them reach those
 * clients with ResolveNamed("extension"). Repositories, shared preferences and device info still
 * come from unnamed Resolve calls.
 */
using Autofac;
using Dralevik.Mobile.Droid.Platform;
using Dralevik.Mobile.Droid.Platform.AnalyticServices;
using Dralevik.Mobile.Droid.Platform.SocialAuthenticators;
using Dralevik.Mobile.Helpers;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.Interfaces.AnalyticServices;
using Dralevik.Mobile.Interfaces.Controls;
using Dralevik.Mobile.Interfaces.Native;
using Dralevik.Mobile.Interfaces.Platform;
using Dralevik.Mobile.Interfaces.Services;
using Dralevik.Mobile.Interfaces.SocialAuthenticators;
using Dralevik.Mobile.Services.API;
using Dralevik.Mobile.Services.ConfigurationFeatures;
using Dralevik.Mobile.Services.Data;
using Dralevik.Mobile.Services.SocialAuthenticators;
using Dralevik.Mobile.Storage.Interfaces;
using Dralevik.Mobile.WebClients;

namespace Dralevik.Mobile.Droid.DependenciesRegistrators
{
    public class PlatformDependenciesRegistrator: IDependenciesRegistrator
    {
        public void Initialize(IDependencyContainer container)
        {
            container.RegisterSingle<IAloomaAnalyticService, AloomaAnalyticService>();
            container.RegisterSingle<IFirebaseAnalyticService, FirebaseAnalyticService>();
            container.RegisterSingle<IBrazeAnalyticService, BrazeAnalyticService>();
            container.RegisterSingle<IApplicationLauncher, ApplicationLauncher>();
            container.RegisterSingle<ILocalize, Localize>();
            container.RegisterSingle<IKeyboardHelper, KeyboardHelper>();
            container.RegisterSingle<IDeviceInfoService, DeviceInfoService>();
            container.RegisterSingle<IDevicePushNotificationManager, DevicePushNotificationManager>();
            container.RegisterSingle<ILocalNotificationService, LocalNotificationService>();
            container.RegisterSingle<IFileSystemProvider, FileSystemProvider>();
            container.RegisterSingle<IAppleAuthenticator, AppleOAuthAuthenticator>();
            container.RegisterSingle<IImageProcessingService, ImageProcessingService>();
            // The factory calls the parameterless constructor and ignores c, so the presenter gets
            // nothing injected. Both extension execution strategies below resolve this same
            // interface.
            container.RegisterSingle<INativeDialogPresenter, NativeDialogPresenter>(
                c =>
                {
                    return new NativeDialogPresenter();
                });
            container.RegisterSingle<IExtensionDeviceService, ExtensionDeviceService>();
            container.RegisterSingle<IUnhandledCrashReportProvider, UnhandledCrashReportProvider>();
            container.RegisterSingle<IExecutionStrategy, ExecutionStrategy>();
            container.RegisterSingle<IFacebookAuthenticator, FacebookAuthenticator>();
            container.RegisterSingle<IGoogleAuthenticator, GoogleAuthenticator>();
            container.RegisterSingle<IInbuiltBrowserLauncher, InbuiltBrowserLauncher>();
            container.RegisterSingle<IToastsService, ToastsService>();
            container.RegisterSingle<IStoreReviewService, Platform.StoreReviewService>();
            container.RegisterSingle<IAppsFlyerAnalyticService, AppsFlyerAnalyticService>();
            container.RegisterSingle<IFontHelper, FontHelper>();
            container.RegisterSingle<ISharingService, SharingService>();
            container.RegisterSingle<IBackgroundTaskService, BackgroundTaskService>();
            container.RegisterSingle<IApplicationLifecycleManager, ApplicationLifecycleManager>();
            container.RegisterSingle<ISyravoService, SyravoService>();
            container.RegisterSingle<IPaypalAuthService, PaypalAuthService>();
            container.RegisterSingle<ILocationFinder, LocationFinder>();
            container.RegisterSingle<IImageSizeHelper, ImageSizeHelper>();
            container.RegisterSingle<IBiometricService, BiometricService>();

            // WebClient is registered with Register and no name. Its factory builds its own
            // ExtensionExecutionStrategy around the resolved dialog presenter and takes shared
            // preferences and device info from the container.
            container.Register<WebClient>(c => new WebClient(new ExtensionExecutionStrategy(c.Resolve<INativeDialogPresenter>()), c.Resolve<ISharedPreferences>(), c.Resolve<IDeviceInfoService>()));
            // Registered under the key "extension", the same key that the API clients and services
            // below use.
            container.RegisterSingle<ExtensionExecutionStrategy>(c => new ExtensionExecutionStrategy(c.Resolve<INativeDialogPresenter>()), "extension");
            // Each API client takes the unnamed WebClient, so all of them go through the extension
            // execution strategy that the WebClient factory builds.
            container.Register<ConfigurationAPIService>(c => new ConfigurationAPIService(c.Resolve<WebClient>()), "extension");
            container.Register<TagAPIService>(c => new TagAPIService(c.Resolve<WebClient>()), "extension");
            // Authorization is the only API client here that also needs a JavaWebClient, which is
            // resolved without a name.
            container.Register<AuthorizationAPIService>(c => new AuthorizationAPIService(c.Resolve<WebClient>(), c.Resolve<JavaWebClient>()), "extension");
            container.Register<AdvertisementAPIService>(c => new AdvertisementAPIService(c.Resolve<WebClient>()), "extension");
            container.Register<RuleAPIService>(c => new RuleAPIService(c.Resolve<WebClient>()), "extension");
            container.Register<ListAPIService>(c => new ListAPIService(c.Resolve<WebClient>()), "extension");
            // The service layer resolves its API clients with ResolveNamed("extension"), which
            // ties it to the registrations above. The settings repository comes from a plain
            // Resolve.
            container.Register<FeaturesConfigurationService>(c => new FeaturesConfigurationService(c.ResolveNamed<ConfigurationAPIService>("extension"), c.Resolve<ISettingsRepository>()), "extension");
            container.Register<AuthorizationService>(c => new AuthorizationService(c.ResolveNamed<AuthorizationAPIService>("extension"), c.Resolve<ISharedPreferences>(), c.Resolve<IAppleAuthenticator>()), "extension");
            container.Register<RuleService>(c => new RuleService(c.ResolveNamed<RuleAPIService>("extension"), c.Resolve<IRulesRepository>()), "extension");
            // ListService is registered without the "extension" key, although its API client is
            // resolved by that key.
            container.Register<ListService>(c => new ListService(c.ResolveNamed<ListAPIService>("extension")));
            // TagService combines three named dependencies: the tag and advertisement API clients,
            // plus the extension FeaturesConfigurationService, which in turn depends on the named
            // ConfigurationAPIService and the settings repository.
            container.Register<TagService>(c => new TagService(c.ResolveNamed<TagAPIService>("extension"), c.ResolveNamed<AdvertisementAPIService>("extension"), c.ResolveNamed<FeaturesConfigurationService>("extension")));
        }
    }
}
