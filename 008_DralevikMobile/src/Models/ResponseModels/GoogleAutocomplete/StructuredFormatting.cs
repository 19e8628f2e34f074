/*
 * Splits a suggestion's text into a main_text part and a secondary_text part.
 */
using Newtonsoft.Json;

namespace Dralevik.Mobile.Models.ResponseModels.GoogleAutocomplete
{
    public class StructuredFormatting
    {
        [JsonProperty("main_text")]
        public string MainText { get; set; }

        [JsonProperty("secondary_text")]
        public string SecondaryText { get; set; }
    }
}
