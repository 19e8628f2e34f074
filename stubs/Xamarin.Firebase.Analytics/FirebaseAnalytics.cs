// Stand-in for Xamarin.Firebase.Analytics: keeps the user id, the current screen and the logged
// events (nothing is sent from this host).
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;

namespace Firebase.Analytics
{
    public sealed class FirebaseAnalytics : Java.Lang.Object
    {
        private static FirebaseAnalytics _instance;
        private readonly List<KeyValuePair<string, Bundle>> _events = new List<KeyValuePair<string, Bundle>>();

        private FirebaseAnalytics()
        {
        }

        public string UserId { get; private set; }

        public string CurrentScreen { get; private set; }

        public IReadOnlyList<KeyValuePair<string, Bundle>> Events
        {
            get
            {
                lock (_events)
                {
                    return _events.ToArray();
                }
            }
        }

        public static FirebaseAnalytics GetInstance(Context context) => _instance ?? (_instance = new FirebaseAnalytics());

        public void SetUserId(string id) => UserId = id;

        public void SetCurrentScreen(Activity activity, string screenName, string screenClassOverride) => CurrentScreen = screenName;

        public void LogEvent(string name, Bundle @params)
        {
            lock (_events)
            {
                _events.Add(new KeyValuePair<string, Bundle>(name, @params));
            }
        }
    }
}
