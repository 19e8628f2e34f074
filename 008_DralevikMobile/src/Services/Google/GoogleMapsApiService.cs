/*
 * Builds a Places autocomplete query from the typed text and an optional country, sends it on one
 * HttpClient kept for the object's life, and turns the JSON reply into a
 * LocationPredictionsResponse. An HTTP error status, an exception or a cancellation each comes
 * back as null rather than a thrown exception, so AddressAutocompleteService needs to check only
 * for null and for the reply's own Status.
 */
using System;
using System.Collections.Specialized;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using Dralevik.Mobile.Log;
using Dralevik.Mobile.Models.ResponseModels.GoogleAutocomplete;
using Newtonsoft.Json;

namespace Dralevik.Mobile.Services.Google
{
    /// <summary>
    /// Client of the Google Places autocomplete endpoint used by the address forms.
    /// </summary>
    public class GoogleMapsApiService
    {
        private const string API_KEY = "YOUR_GOOGLE_MAPS_API_KEY";
        private const string PLACES_API_BASE = "https://maps.googleapis.com/maps/api/place/";
        private const string AUTOCOMPLETE_PATH = "autocomplete/json";
        private const string ADDRESS_TYPE = "address";

        private readonly HttpClient _httpClient;

        public GoogleMapsApiService()
        {
            // The base ends with a slash, so the relative path is added under place/; without the
            // slash, Uri resolution would replace the last segment.
            _httpClient = new HttpClient
            {
                BaseAddress = new Uri(PLACES_API_BASE)
            };
        }

        /// <summary>
        /// Address predictions for the typed text, limited to the given country ("us") when one is
        /// given. Null when the request fails.
        /// </summary>
        public async Task<LocationPredictionsResponse> GetPlacePredictionsAsync(string input, string countryCode, CancellationToken token)
        {
            // An empty parse gives a collection whose ToString writes the pairs URL-encoded and
            // joined by &, so typed spaces or ampersands stay inside the input value.
            NameValueCollection queryParams = HttpUtility.ParseQueryString(string.Empty);
            queryParams["input"] = input;
            queryParams["types"] = ADDRESS_TYPE;
            queryParams["key"] = API_KEY;

            if (!string.IsNullOrEmpty(countryCode))
            {
                queryParams["components"] = $"country:{countryCode}";
            }

            try
            {
                using (var response = await _httpClient.GetAsync($"{AUTOCOMPLETE_PATH}?{queryParams}", token))
                {
                    var content = await response.Content.ReadAsStringAsync();
                    if (!response.IsSuccessStatusCode)
                    {
                        Logger.LogError($"GoogleMapsApiService.GetPlacePredictionsAsync - {(int)response.StatusCode}: {content}");
                        return null;
                    }

                    // A successful reply is returned without checking its Status; the caller
                    // compares it with "OK".
                    return JsonConvert.DeserializeObject<LocationPredictionsResponse>(content);
                }
            }
            catch (OperationCanceledException) when (token.IsCancellationRequested)
            {
                // Only a cancellation of the caller's token lands here, unlogged. An HttpClient
                // timeout leaves the token uncancelled, so it falls through to the logged catch
                // below.
                return null;
            }
            catch (Exception e)
            {
                Logger.LogError($"GoogleMapsApiService.GetPlacePredictionsAsync: {e.Message}");
                return null;
            }
        }
    }
}
