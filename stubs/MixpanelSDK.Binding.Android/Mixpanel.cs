// Stand-in for the Mixpanel Android binding: the configured events endpoint, and a queue of tracked
// events per token that Flush empties (this host has no route to the tracking endpoint) and Reset
// clears together with the distinct id.
using System;
using System.Collections.Generic;
using Android.Content;
using Org.Json;

namespace Com.Mixpanel.Android.Mpmetrics
{
    public class MPConfig : Java.Lang.Object
    {
        private static MPConfig _instance;

        private MPConfig()
        {
        }

        public string EventsEndpoint { get; set; } = "https://api.mixpanel.com/track/";

        public static MPConfig GetInstance(Context context) => _instance ?? (_instance = new MPConfig());
    }

    public class MixpanelAPI : Java.Lang.Object
    {
        private static readonly Dictionary<string, MixpanelAPI> _instances = new Dictionary<string, MixpanelAPI>();
        private readonly List<KeyValuePair<string, JSONObject>> _queue = new List<KeyValuePair<string, JSONObject>>();
        private readonly List<KeyValuePair<string, JSONObject>> _flushed = new List<KeyValuePair<string, JSONObject>>();

        private MixpanelAPI(string token)
        {
            Token = token;
            // The id is not stored, so it changes on each run, unlike Mixpanel, which keeps it in
            // the app's preferences.
            DistinctId = Guid.NewGuid().ToString();
        }

        public string Token { get; }

        public string DistinctId { get; private set; }

        public IReadOnlyList<KeyValuePair<string, JSONObject>> FlushedEvents
        {
            get
            {
                lock (_queue)
                {
                    return _flushed.ToArray();
                }
            }
        }

        public static MixpanelAPI GetInstance(Context context, string token)
        {
            lock (_instances)
            {
                if (!_instances.TryGetValue(token, out var instance))
                {
                    // The context is ignored: instances are kept per token alone, where Mixpanel
                    // keys them by token and context.
                    instance = new MixpanelAPI(token);
                    _instances[token] = instance;
                }

                return instance;
            }
        }

        public void Track(string eventName, JSONObject properties)
        {
            lock (_queue)
            {
                _queue.Add(new KeyValuePair<string, JSONObject>(eventName, properties));
            }
        }

        public void Flush()
        {
            lock (_queue)
            {
                _flushed.AddRange(_queue);
                _queue.Clear();
            }
        }

        public void Reset()
        {
            lock (_queue)
            {
                _queue.Clear();
                DistinctId = Guid.NewGuid().ToString();
            }
        }
    }
}
