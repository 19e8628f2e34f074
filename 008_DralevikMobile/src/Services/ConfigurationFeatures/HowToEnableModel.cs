/*
 * Holds the strategy enum value read from the JSON field strategy.
 */
using Newtonsoft.Json;
using Dralevik.Mobile.Enums;

namespace Dralevik.Mobile.Services.ConfigurationFeatures
{
    public class HowToEnableModel
    {
        [JsonProperty("strategy")] 
        public HowToEnableStrategy Strategy { get; set; }
    }
}
