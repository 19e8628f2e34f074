/*
 * Holds the call-to-action button text from the cta_button_text field.
 */
using Newtonsoft.Json;
namespace Dralevik.Mobile.Services.ConfigurationFeatures
{
    public class GuestLimitationFeatureModel
    {

        [JsonProperty("cta_button_text")]
        public string ButtonText { get; set; }
    }
}
