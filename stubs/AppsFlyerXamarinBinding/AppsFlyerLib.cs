// Stand-in for the AppsFlyer Android binding: the install's AppsFlyer id (made once, kept in the
// app's data folder), the customer id, uninstall token and logged events. On start it reports the
// install's conversion data to the listener: with no install referrer on this host, an organic install.
using System;
using System.Collections.Generic;
using System.IO;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;

namespace Com.Appsflyer
{
    public interface IAppsFlyerConversionListener : IJavaObject
    {
        void OnAppOpenAttribution(IDictionary<string, string> p0);

        void OnAttributionFailure(string p0);

        void OnConversionDataFail(string p0);

        void OnConversionDataSuccess(IDictionary<string, Java.Lang.Object> p0);
    }

    public class AppsFlyerLib : Java.Lang.Object
    {
        private readonly List<KeyValuePair<string, IDictionary<string, Java.Lang.Object>>> _events = new List<KeyValuePair<string, IDictionary<string, Java.Lang.Object>>>();
        private IAppsFlyerConversionListener _listener;

        private AppsFlyerLib()
        {
        }

        public static AppsFlyerLib Instance { get; } = new AppsFlyerLib();

        public string DevKey { get; private set; }

        public string CustomerUserId { get; private set; }

        public string UninstallToken { get; private set; }

        public IReadOnlyList<KeyValuePair<string, IDictionary<string, Java.Lang.Object>>> Events
        {
            get
            {
                lock (_events)
                {
                    return _events.ToArray();
                }
            }
        }

        public void Start(Application application, string devKey)
        {
            DevKey = devKey;
            var firstLaunch = !File.Exists(UidFile(application));
            GetAppsFlyerUID(application);
            var listener = _listener;
            if (listener != null)
            {
                // Always organic and built locally; the real SDK gets conversion data from
                // AppsFlyer's servers, which can report a non-organic install or end in
                // OnConversionDataFail.
                var data = new Dictionary<string, Java.Lang.Object>
                {
                    ["af_status"] = new Java.Lang.String("Organic"),
                    ["is_first_launch"] = new Java.Lang.Boolean(firstLaunch),
                };
                new Handler(Looper.MainLooper).Post(() => listener.OnConversionDataSuccess(data));
            }
        }

        public void RegisterConversionListener(Context context, IAppsFlyerConversionListener conversionDataListener) => _listener = conversionDataListener;

        public void SetCustomerUserId(string id) => CustomerUserId = id;

        public void UpdateServerUninstallToken(Context context, string refreshedToken) => UninstallToken = refreshedToken;

        /// <summary>
        /// Records the event in memory only; the real SDK sends it to AppsFlyer.
        /// </summary>
        public void LogEvent(Context context, string eventName, IDictionary<string, Java.Lang.Object> eventValues)
        {
            lock (_events)
            {
                _events.Add(new KeyValuePair<string, IDictionary<string, Java.Lang.Object>>(eventName, eventValues));
            }
        }

        /// <summary>The install's id: epoch milliseconds and a random number, as AppsFlyer makes it.</summary>
        public string GetAppsFlyerUID(Context context)
        {
            var file = UidFile(context);
            if (!File.Exists(file))
            {
                var random = new Random();
                File.WriteAllText(file, DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() + "-" + ((long)(random.NextDouble() * long.MaxValue)).ToString());
            }

            return File.ReadAllText(file).Trim();
        }

        private static string UidFile(Context context) => Path.Combine(context.ApplicationInfo.DataDir, "appsflyer_uid");
    }
}
