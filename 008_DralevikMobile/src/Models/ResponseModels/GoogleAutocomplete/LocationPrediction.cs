/*
 * One place-autocomplete suggestion: its full description, a place id, the split of main and
 * secondary text, and the matched terms.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Dralevik.Mobile.Models.ResponseModels.GoogleAutocomplete
{
    public class LocationPrediction
    {
        [JsonProperty("description")]
        public string Description { get; set; }

        [JsonProperty("place_id")]
        public string PlaceId { get; set; }

        [JsonProperty("structured_formatting")]
        public StructuredFormatting StructuredFormatting { get; set; }

        /// <summary>
        /// Each term pairs a text piece with its offset.
        /// </summary>
        [JsonProperty("terms")]
        public List<Terms> Terms { get; set; }
    }
}
