/*
 * Receives AppsFlyer attribution callbacks and forwards them as events to the shared
 * AnalyticsService. For non-organic installs it also stores the campaign and media source in
 * static AnalyticsService properties. Dictionary payloads are flattened into one "key=value;
 * key=value" string under the "data" parameter. The two handlers that read dictionaries catch any
 * exception and report it through TrackException, noting whether the payload was null. The failure
 * callbacks pass the error string straight through.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Com.Appsflyer;
using Dralevik.Mobile.Exceptions;

namespace Dralevik.Mobile.Droid.Listeners
{
      public class AppsFlyerConversionListener: Java.Lang.Object, IAppsFlyerConversionListener
    {
        public void OnAppOpenAttribution(IDictionary<string,string> p0)
        {
            try
            {

                // A null p0 makes Select throw, and the catch below reports it.
                var message = string.Join("; ", p0.Select(kv => $"{kv.Key}={kv.Value}"));
                global::Dralevik.Mobile.Services.AnalyticsService.Instance.LogEvent("apps_flyer_open_attribution", new Dictionary<string, string> { { "data", message } });
            }
            catch (Exception ex)
            {
                global::Dralevik.Mobile.Services.AnalyticsService.TrackException(new LogException($"AppsFlyerConversionListener.OnAppOpenAttribution issue p0 == null ? {p0 == null}", ex));
            }
        }

        public void OnAttributionFailure(string p0)
        {
            global::Dralevik.Mobile.Services.AnalyticsService.Instance.LogEvent("apps_flyer_open_attribution_failure", new Dictionary<string, string> { { "error", p0 } });
        }

        [SuppressMessage("Potential Code Quality Issues", "RECS0002:Convert anonymous method to method group", Justification = "<Pending>")]
        public void OnConversionDataSuccess(IDictionary<string, Java.Lang.Object> p0)
        {
            try
            {
                // Only the af_status values "Non-organic" and "Organic" produce an event. A
                // missing key or any other status logs nothing.
                if (p0.TryGetValue("af_status", out var status))
                {
                    if (status?.ToString() == "Non-organic")
                    {


                        if (p0.TryGetValue("campaign", out var campaign))
                        {
                            // Campaign and media source are stored before the event is logged. A
                            // key that is absent leaves the previously stored value unchanged.
                            global::Dralevik.Mobile.Services.AnalyticsService.AppsFlyerCampaign = campaign?.ToString();
                        }
                        if (p0.TryGetValue("media_source", out var mediaSource))
                        {
                            global::Dralevik.Mobile.Services.AnalyticsService.AppsFlyerMediaSource = mediaSource?.ToString();
                        }
                        // Example: {af_status=Non-organic, campaign=c1} gives the data string
                        // "af_status=Non-organic; campaign=c1", in the dictionary's enumeration
                        // order.
                        var message = string.Join("; ", p0.Select(kv => $"{kv.Key}={kv.Value}"));
                        global::Dralevik.Mobile.Services.AnalyticsService.Instance.LogEvent("apps_flyer_non_organic_install", new Dictionary<string, string> { { "data", message } });
                    }
                    else
                    {
                        if (status?.ToString() == "Organic")
                        {
                            global::Dralevik.Mobile.Services.AnalyticsService.Instance.LogEvent("apps_flyer_organic_install");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                global::Dralevik.Mobile.Services.AnalyticsService.TrackException(new LogException($"AppsFlyerConversionListener.OnConversionDataSuccess issue p0 == null ? {p0 == null}", ex));
            }
        }

        /// <summary>
        /// Logs p0 as the error parameter with no try/catch, the same way OnAttributionFailure
        /// does.
        /// </summary>
        public void OnConversionDataFail(string p0)
        {
            global::Dralevik.Mobile.Services.AnalyticsService.Instance.LogEvent("apps_flyer_conversion_data_request_failure", new Dictionary<string, string> { { "error", p0 } });
        }
    }
}
