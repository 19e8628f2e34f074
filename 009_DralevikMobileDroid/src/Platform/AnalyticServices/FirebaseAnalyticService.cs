/*
 * Sends the user id, screen names and events to Firebase Analytics, fetching the instance from the
 * application context each time it is read.
 */
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Firebase.Analytics;
using Dralevik.Mobile.Interfaces.AnalyticServices;

namespace Dralevik.Mobile.Droid.Platform.AnalyticServices
{
    public class FirebaseAnalyticService : IFirebaseAnalyticService
    {
        /// <summary>
        /// This is a property, not a field, so GetInstance runs on every access.
        /// </summary>
        FirebaseAnalytics _firebaseAnalytics => FirebaseAnalytics.GetInstance(global::Android.App.Application.Context);

        public void SetupUser(string email)
        {
            _firebaseAnalytics.SetUserId(email);
        }

        public void TrackScreen(string screenName)
        {
            // The screen is attributed to MainActivity.Instance, and the null argument leaves the
            // screen class unset.
            _firebaseAnalytics.SetCurrentScreen(MainActivity.Instance, screenName, null);
        }

        public void LogEvent(string eventName, IDictionary<string, string> arguments = null)
        {
            // When arguments is null the event is still logged, with an empty bundle; every value
            // is stored as a string.
            var bundle = new Bundle();
            if (arguments != null)
            {
                foreach (var key in arguments.Keys)
                {
                    bundle.PutString(key, arguments[key]);
                }
            }

            _firebaseAnalytics.LogEvent(eventName, bundle);
        }
    }
}
