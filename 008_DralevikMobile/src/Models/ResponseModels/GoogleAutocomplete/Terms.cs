/*
 * One piece of a suggestion's description, with the character offset where that piece starts.
 */
using Newtonsoft.Json;

namespace Dralevik.Mobile.Models.ResponseModels.GoogleAutocomplete
{
    public class Terms
    {
        [JsonProperty("offset")]
        public int Offset { get; set; }

        [JsonProperty("value")]
        public string Value { get; set; }
    }
}
