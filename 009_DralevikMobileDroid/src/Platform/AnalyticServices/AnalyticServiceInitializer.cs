/*
 * Starts the app's analytics and crash SDKs once per process: Mixpanel with a custom events
 * endpoint, App Center analytics and crash reporting, and Firebase. The Mixpanel instance it
 * builds is handed to AloomaAnalyticService, so Initialize must run before that service can log
 * anything. When a crash report fails to send, its Android details are serialized to JSON and kept
 * in the main activity's shared preferences.
 */
using Android.Content;
using Com.Mixpanel.Android.Mpmetrics;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Newtonsoft.Json;
using Dralevik.Mobile.Services;

namespace Dralevik.Mobile.Droid.Platform.AnalyticServices
{
    public static class AnalyticServiceInitializer
    {
        public static bool IsInitialized { get; private set; }

        public static void Initialize(Context context)
        {
            if (!IsInitialized)
            {
                // The flag is set before any SDK is started, so if one of the starts throws, later
                // calls still skip all three steps.
                IsInitialized = true;
                InitializeAlooma(context);
                InitializeAppCenter();
                InitializeFirebase(context);
            }
        }

        static void InitializeAlooma(Context context)
        {
            var config = MPConfig.GetInstance(context);
            // The endpoint is changed on the shared config before the Mixpanel instance is
            // created.
            config.EventsEndpoint = "https://tracking.example/EventTrackingStage/prod/track";

            AloomaAnalyticService.MixpanelInstance = MixpanelAPI.GetInstance(context, "YOUR_MIXPANEL_TOKEN");
        }

        static void InitializeAppCenter()
        {
            AppCenter.Start("YOUR_APPCENTER_SECRET",
                               typeof(Analytics), typeof(Crashes));

            Crashes.FailedToSendErrorReport += OnFailedToSendErrorReport;
        }

        static void InitializeFirebase(Context context)
        {
            Firebase.FirebaseApp.InitializeApp(context);
        }

        static void OnFailedToSendErrorReport(object sender, FailedToSendErrorReportEventArgs e)
        {
            var detailsString = JsonConvert.SerializeObject(e?.Report?.AndroidDetails);
            // JsonConvert turns null event args, report or details into the text "null", which is
            // not empty and is stored. Each ?. in the chain means a missing activity or
            // preferences object skips the save silently.
            if (!string.IsNullOrEmpty(detailsString))
                MainActivity.Instance?.SharedPreferences?.Edit()?.PutString("ErrorSendReportKey", detailsString)?.Apply();
        }
    }
}
