/*
 * Holds the browser redirection choice, read from the web_browser_redirection JSON field and
 * converted from its string to a BrowserType value.
 */
using Newtonsoft.Json;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Models.JsonConverters;

namespace Dralevik.Mobile.Services.ConfigurationFeatures
{
    public class BrowserFeatureModel
    {
        [JsonProperty("web_browser_redirection")]
        [JsonConverter(typeof(StringToEnumConverter<BrowserType>))]
        public BrowserType BrowserType { get; set; }
    }
}
