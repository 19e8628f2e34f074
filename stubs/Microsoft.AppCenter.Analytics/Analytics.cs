// Stand-in for Microsoft.AppCenter.Analytics: once App Center has started Analytics, each event is written
// to the App Center stand-in's log; before that, events are dropped as the real SDK drops them.
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.AppCenter.Analytics
{
    public static class Analytics
    {
        public static void TrackEvent(string name, IDictionary<string, string> properties = null)
        {
            if (!AppCenter.IsStarted(typeof(Analytics)) || string.IsNullOrEmpty(name))
            {
                return;
            }

            string values = properties == null
                ? string.Empty
                : string.Join("&", properties.Select(pair => $"{pair.Key}={pair.Value}"));
            AppCenter.WriteLog("event", $"{name}\t{values}");
        }

        private static void OnStarted()
        {
            AppCenter.WriteLog("start", nameof(Analytics));
        }
    }
}
