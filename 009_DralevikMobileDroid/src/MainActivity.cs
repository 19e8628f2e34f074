/*
 * Main launcher activity of the app. It sets up analytics, chat, the process-wide cookie handler
 * and AppsFlyer, initialises Forms and authentication, and then loads App with a callback that
 * processes the launching intent. Later intents arrive through OnNewIntent and go through the same
 * HandleIntentAsync. That method routes notification payloads to chat, deep links, the web browser
 * launcher or tag handling, and sends plain data URIs to DeepLinkingHelper. Finish moves the task
 * to the back instead of destroying the activity.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.App;
using Android.OS;
using Android.Views;
using AndroidX.AppCompat.App;
using AndroidX.Core.App;
using AndroidX.Preference;
using Com.Appsflyer;
using Java.Net;
using Java.Util.Concurrent;
using Newtonsoft.Json;
using Dralevik.Mobile.Droid.Listeners;
using Dralevik.Mobile.Droid.Platform;
using Dralevik.Mobile.Droid.Platform.AnalyticServices;
using Dralevik.Mobile.Droid.Platform.SocialAuthenticators;
using Dralevik.Mobile.Handlers;
using Dralevik.Mobile.Helpers;
using Dralevik.Mobile.Interfaces.Platform;
using Dralevik.Mobile.Interfaces.Services;
using Dralevik.Mobile.Interfaces.SocialAuthenticators;
using Dralevik.Mobile.Services;
using Xamarin.Auth.Presenters.XamarinAndroid;
using Syravo.Chat;
using Intent = Android.Content.Intent;
using ISharedPreferences = Android.Content.ISharedPreferences;
using CookieManager = Java.Net.CookieManager;
using CookiePolicy = Java.Net.CookiePolicy;

namespace Dralevik.Mobile.Droid
{
    /// <summary>
    /// Declaring orientation and screen-size changes keeps the activity alive on rotation. The
    /// intent filter accepts browsable VIEW intents with the karma scheme.
    /// </summary>
    [Activity(Label = "Karma", Icon = "@mipmap/icon", Theme = "@style/MainTheme", MainLauncher = true, ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize, LaunchMode = Android.Content.PM.LaunchMode.SingleTop, Exported = true)]
    [IntentFilter(new[] { Android.Content.Intent.ActionView }, Categories = new[] { Android.Content.Intent.CategoryDefault, Android.Content.Intent.CategoryBrowsable }, DataScheme = "karma")]
    public class MainActivity : global::Xamarin.Forms.Platform.Android.FormsAppCompatActivity, IExecutor
    {
        private const string APPBOY_SOURCE_KEY = "source";

        private ISharedPreferences _sharedPreferences;
        // Resolved from the container on every access rather than cached.
        private INavigationService NavigatationService => global::Dralevik.Mobile.Services.DependencyService.Container.Resolve<INavigationService>();

        // Set by the constructor to the most recently created instance.
        public static MainActivity Instance { get; private set; }

        public event EventHandler<int> OnKeyboardHeightChanged;

        // The default preferences are created on first read and then cached in the field.
        public ISharedPreferences SharedPreferences => _sharedPreferences ?? (_sharedPreferences = PreferenceManager.GetDefaultSharedPreferences(this));

        public MainActivity() => Instance = this;

        protected override void OnCreate(Bundle bundle)
        {
            // Ends a share flow that is still running in ExtensionActivity so it does not stay
            // over the main app.
            ExtensionActivity.Instance?.FinishAffinity();
            // Forces light mode for the whole app.
            AppCompatDelegate.DefaultNightMode = AppCompatDelegate.ModeNightNo;

            base.OnCreate(bundle);

            KeyboardHeightProvider.AssignKeyboardHeightProviderToActivity(this, KeyboardHeightChangedAction);

            // Setup analytic service
            AnalyticServiceInitializer.Initialize(this);

            InitializeSyravo();
            InitializeCookieManager();
            InitializeAppsFlyer();

            global::Xamarin.Forms.Forms.Init(this, bundle);
            AuthenticationConfiguration.Init(this, bundle);

            // The callback passed to App runs HandleIntentAsync on the launching intent, so a
            // notification or deep link that started the app is handled when App invokes it.
            LoadApplication(new App(() =>
            {
                HandleIntentAsync(this.Intent);
            }));

            Window?.SetSoftInputMode(SoftInput.AdjustNothing);
        }

        // Each activity result is forwarded to both the Facebook and the Google authenticator,
        // whenever the container returns those platform types.
        protected override void OnActivityResult(int requestCode, Android.App.Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            if (global::Dralevik.Mobile.Services.DependencyService.Container.Resolve<IFacebookAuthenticator>() is FacebookAuthenticator facebookAuthenticator)
            {
                facebookAuthenticator.OnActivityResult(requestCode, (int)resultCode, data);
            }

            if (global::Dralevik.Mobile.Services.DependencyService.Container.Resolve<IGoogleAuthenticator>() is GoogleAuthenticator googleAuthenticator)
            {
                googleAuthenticator.OnActivityResult(requestCode, (int)resultCode, data);
            }
        }

        protected override async void OnNewIntent(Intent intent)
        {
            base.OnNewIntent(intent);

            // A plain launcher relaunch (MAIN with no data) is ignored, so the current screen
            // stays as it is.
            if (intent.Action == Intent.ActionMain && string.IsNullOrEmpty(intent.DataString))
            {
                return;
            }

            await HandleIntentAsync(intent);
        }

        protected override void OnResume()
        {
            base.OnResume();

            // Finish is called on the in-app browser launcher every time this activity resumes.
            var inbuiltBrowserLauncher = global::Dralevik.Mobile.Services.DependencyService.Container.Resolve<IInbuiltBrowserLauncher>() as InbuiltBrowserLauncher;
            inbuiltBrowserLauncher.Finish();

            // OnCustomResume is invoked only while App.IsAppRun is false.
            if (!App.IsAppRun)
            {
                (global::Xamarin.Forms.Application.Current as App)?.OnCustomResume();
            }
        }

        // While App.IsAppAnimationShown is true, back is handled by HardwarePopAsync. Otherwise
        // the default behaviour applies, which ends in the Finish override below.
        public override async void OnBackPressed()
        {
            if (App.IsAppAnimationShown)
            {
                await NavigatationService.HardwarePopAsync();
            }
            else
            {
                base.OnBackPressed();
            }
        }

        // base.Finish is never called, so back on the root page, or any other call to Finish, only
        // sends the task to the background.
        public override void Finish()
        {
            // Prevent finish main activity, because we use singletop activities
            // This need because after finish application create new activity, because after finish main activity new empty activity is created
            // Need for MIUI
            MoveTaskToBack(true);
        }

        private void InitializeCookieManager()
        {
            // Installs an accept-all cookie manager as the process-wide default for java.net
            // connections.
            var manager = new CookieManager();
            manager.SetCookiePolicy(CookiePolicy.AcceptAll);
            CookieHandler.Default = manager;
        }

        private void InitializeAppsFlyer()
        {
            AppsFlyerLib.Instance.Start(Application, "APPSFLYER_DEV_KEY");
            AppsFlyerLib.Instance.RegisterConversionListener(this, new AppsFlyerConversionListener());
        }

        private void InitializeSyravo()
        {
            Chat.Instance.Init(this, "SYRAVO_CHAT_ACCOUNT_KEY", "SYRAVO_CHAT_APP_ID");
        }

        // Works on a clone, so removing "payload" does not change the original intent. A cashback
        // action from local_notifications_channel goes to the cashback handler, and other local
        // actions do nothing. "syravo" opens chat, a payload containing "ab_nc" is parsed as JSON,
        // and anything else is handled as a tag. With no payload, a non-empty DataString is
        // treated as a deep link. Exceptions are reported to analytics and swallowed.
        private async Task HandleIntentAsync(Intent intent)
        {
            if (intent != null)
            {
                try
                {
                    var intentClone = intent.Clone();
                    if (intentClone is Intent clonedIntent)
                    {
                        var message = clonedIntent.GetStringExtra("payload");
                        if (!string.IsNullOrEmpty(message))
                        {
                            clonedIntent.RemoveExtra("payload");

                            if (clonedIntent.GetStringExtra("notificationId") == "local_notifications_channel")
                            {
                                var action = clonedIntent.GetStringExtra("actionIdentifier");

                                if (action?.Equals("local.notification.externalbrowser.cashbacktag") == true)
                                {
                                    await global::Dralevik.Mobile.Services.DependencyService.Container.Resolve<NotificationResponseHandler>().HandleCashbackSavedTagUrlAsync(message);
                                    return;
                                }
                            }
                            else
                            {
                                if (message == "syravo")
                                {
                                    await global::Dralevik.Mobile.Services.DependencyService.Container.Resolve<ISyravoService>().OpenChatPageAsync();
                                    return;
                                }

                                if (message.Contains("ab_nc"))
                                {
                                    var messageData = JsonConvert.DeserializeObject<Dictionary<string, string>>(message);
                                    if (messageData != null && messageData.TryGetValue("uri", out var urlString))
                                    {
                                        // new Uri throws on a relative or malformed string, and
                                        // the catch below records it.
                                        var uri = new Uri(urlString);
                                        var schemeUrlHandled = await DeepLinkingHelper.TryHandleUrlSchemeAsync(uri);
                                        if (!schemeUrlHandled)
                                        {
                                            var useWebView = messageData.ContainsKey("ab_use_webview");
                                            var webBrowserLauncher = global::Dralevik.Mobile.Services.DependencyService.Container.Resolve<WebBrowserLauncher>();

                                            if (useWebView)
                                            {
                                                await webBrowserLauncher.OpenLinkInAppWithDelayAsync(urlString);
                                            }
                                            else
                                            {
                                                webBrowserLauncher.OpenLinkInBrowser(urlString, false);
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    await global::Dralevik.Mobile.Services.DependencyService.Container.Resolve<NotificationResponseHandler>().HandleTagAsync(message);
                                }
                            }
                        }
                        else if (!string.IsNullOrEmpty(clonedIntent.DataString))
                        {
                            // Data URIs, such as karma links from the intent filter, go to
                            // DeepLinkingHelper, and its result is ignored here.
                            var uri = new Uri(clonedIntent.DataString);
                            await DeepLinkingHelper.TryHandleUrlSchemeAsync(uri);
                        }
                    }
                }
                catch (Exception ex)
                {
                    AnalyticsService.TrackException(ex, "HandleIntentAsync");
                }
            }
        }

        // Bridges the KeyboardHeightProvider callback registered in OnCreate to subscribers of
        // OnKeyboardHeightChanged.
        private void KeyboardHeightChangedAction(int newHeight)
        {
            OnKeyboardHeightChanged?.Invoke(this, newHeight);
        }

        // Runs each command synchronously on the calling thread.
        public void Execute(Java.Lang.IRunnable command) => command.Run();
    }
}
