/*
 * Sends tagged events to Mixpanel. SetupUser stores the user id and email. Each LogEvent copies
 * the caller's arguments, adds the user id, email and device id, converts the result to JSON, then
 * tracks and flushes it. The Mixpanel instance is a static that the initializer sets, and while it
 * is null LogEvent drops every event.
 */
using System.Collections.Generic;
using Android.Content;
using Com.Mixpanel.Android.Mpmetrics;
using Newtonsoft.Json;
using Org.Json;
using Dralevik.Mobile.Interfaces.AnalyticServices;
using Dralevik.Mobile.Interfaces.Services;

namespace Dralevik.Mobile.Droid.Platform.AnalyticServices
{
    public class AloomaAnalyticService : IAloomaAnalyticService
    {
        string _id;
        string _email;
        readonly string _deviceId;

        /// <summary>
        /// Assigned by AnalyticServiceInitializer.InitializeAlooma and shared by every instance of
        /// this service.
        /// </summary>
        public static MixpanelAPI MixpanelInstance { get; set; }

        public AloomaAnalyticService(IDeviceInfoService deviceInfoService)
        {
            _deviceId = deviceInfoService.GetDeviceId();
        }

        public void SetupUser(int id, string email)
        {
            _id = id.ToString();
            _email = email;
        }

        public void ClearUser()
        {
            _id = _email = null;
            MixpanelInstance.Flush();
            MixpanelInstance.Reset();
        }

        public void LogEvent(string eventName, IDictionary<string, string> arguments = null)
        {
            if (MixpanelInstance != null)
            {
                // The three indexer assignments run after the copy, so they overwrite any caller
                // argument named user_id, user_email or device_id. Before SetupUser, or after
                // ClearUser, the user fields are sent as null.
                var parameters = new Dictionary<string, string>(arguments ?? new Dictionary<string, string>())
                {
                    ["user_id"] = _id,
                    ["user_email"] = _email,
                    ["device_id"] = _deviceId
                };

                var json = new JSONObject(JsonConvert.SerializeObject(parameters));
                MixpanelInstance.Track(eventName, json);
                MixpanelInstance.Flush();
            }
        }
    }
}
