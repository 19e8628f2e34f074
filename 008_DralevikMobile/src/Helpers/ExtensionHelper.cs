/*
 * Saves a shared page URL as a tag and reduces the outcome to an NRTStatus for the caller. The
 * tag-creation request and the retailer-prediction lookup run together. Their two results are then
 * logged side by side as an analytics event. Any exception, including an unparsable URL, becomes
 * NotSaved.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Models.ResponseModels.Tags;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.Storage.Interfaces;

namespace Dralevik.Mobile.Helpers
{
    public static class ExtensionHelper
    {
        private const string StoreNotSupportedMessage = "not supported";

        /// <summary>
        /// The model is returned only with Success; every other status pairs with null.
        /// </summary>
        public static async Task<(NRTStatus, CreateTagFromUrlResponseModel)> CreateTagFromUrlAsync(string url, string source)
        {
            try
            {
                // Throws for relative or malformed URLs, which the catch turns into NotSaved.
                var uri = new Uri(url);

                if (IsHomePage(uri))
                    return (NRTStatus.NotProductPage, null);

                var domain = uri.Host;
                // The task is started but not awaited yet, so the server request overlaps the
                // retailer lookup below.
                var createTagTask = DependencyService.Container.Resolve<ExtensionService>().CreateTagFromUrlAsync(url, source);
                var hasRetailerPrediction = await GetRetailerPredictionAsync(domain);
                var tagModelWrapper = await createTagTask;

                if (tagModelWrapper?.Data != null)
                {
                    var properties = new Dictionary<string, string>
                    {
                        { "element_name", "nrt_save" },
                        { "predict_nrt_save", hasRetailerPrediction.ToString()},
                        { "actual_nrt_save", tagModelWrapper.Data.Success.ToString()},
                        { "url", url}
                    };
                    AnalyticsService.Instance.LogAloomaEvent("dev_log", "share", false, properties);

                    if (tagModelWrapper.Data.Success)
                    {
                        return (NRTStatus.Success, tagModelWrapper.Data);
                    }

                    // The failure message is matched by substring, and a null message counts as no
                    // match.
                    if (tagModelWrapper.Data.Message?.Contains(StoreNotSupportedMessage) ?? false)
                    {
                        return (NRTStatus.StoreNotSupported, null);
                    }
                }

                // Reached when there is no data or the server gave any other failure message.
                return (NRTStatus.NotSaved, null);
            }
            catch (Exception e)
            {
                AnalyticsService.TrackException(e, nameof(CreateTagFromUrlAsync), null);
                return (NRTStatus.NotSaved, null);
            }
        }

        private static async Task<bool> GetRetailerPredictionAsync(string domain)
        {
            var retailerRepository = DependencyService.Container.Resolve<IRetailersRepository>();
            var hasRetailerPrediction = await retailerRepository.HasRetailerPredictAsync(domain);

            return hasRetailerPrediction;
        }

        private static bool IsHomePage(Uri uri)
        {
            // Removes every slash before the emptiness test, so a path of "/" or "///" counts as a
            // home page while "/a/b" (becoming "ab") does not; a null uri also counts.
            return string.IsNullOrEmpty(uri?.AbsolutePath.Replace("/", "").Trim());
        }
    }
}
