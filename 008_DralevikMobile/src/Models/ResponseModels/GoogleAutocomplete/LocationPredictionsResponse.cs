/*
 * Top-level autocomplete reply with the predictions list, a status string and an error message,
 * which a caller can check before reading Predictions.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Dralevik.Mobile.Models.ResponseModels.GoogleAutocomplete
{
    public class LocationPredictionsResponse
    {
        [JsonProperty("predictions")]
        public List<LocationPrediction> Predictions { get; set; }

        [JsonProperty("status")]
        public string Status { get; set; }

        [JsonProperty("error_message")]
        public string ErrorMessage { get; set; }
    }
}
