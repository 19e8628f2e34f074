/*
 * Forwards the user id, the push token and events to the AppsFlyer SDK singleton, passing the
 * application context on each call. LogCompleteRegistrationEvent is LogEvent under the fixed
 * "af_complete_registration" name.
 */
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Com.Appsflyer;
using Dralevik.Mobile.Interfaces.AnalyticServices;

namespace Dralevik.Mobile.Droid.Platform.AnalyticServices
{
    public class AppsFlyerAnalyticService : IAppsFlyerAnalyticService
    {
        Context Context => global::Android.App.Application.Context;

        public void SetupUser(int id)
        {
            AppsFlyerLib.Instance.SetCustomerUserId(id.ToString());
        }

        public void SetupDeviceToken(string token)
        {
            AppsFlyerLib.Instance.UpdateServerUninstallToken(Context, token);
        }

        public void LogEvent(string eventName, IDictionary<string, string> arguments = null)
        {
            if (arguments == null)
            {
                AppsFlyerLib.Instance.LogEvent(Context, eventName, null);
                return;
            }

            // The SDK takes a map of Java objects, so each string value is cast to
            // Java.Lang.Object. Keys are already unique because the input is a dictionary.
            var parameters = arguments.ToDictionary(p => p.Key, p => (Java.Lang.Object)p.Value);
            AppsFlyerLib.Instance.LogEvent(Context, eventName, parameters);
        }

        public void LogCompleteRegistrationEvent(IDictionary<string, string> arguments = null)
        {
            LogEvent("af_complete_registration", arguments);
        }
    }
}
