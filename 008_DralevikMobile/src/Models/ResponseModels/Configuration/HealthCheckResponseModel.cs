/*
 * Reads a success flag plus a country code and city, each bound to an explicit snake_case JSON
 * key.
 */
using Newtonsoft.Json;

namespace Dralevik.Mobile.Models.ResponseModels.Configuration
{
    public class HealthCheckResponseModel
    {
        [JsonProperty("success")]
        public bool Success { get; set; }

        [JsonProperty("country_code")]
        public string CountryCode { get; set; }

        [JsonProperty("city")]
        public string City { get; set; }
    }
}
