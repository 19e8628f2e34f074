using Newtonsoft.Json;

namespace Dralevik.Mobile.Services.ConfigurationFeatures
{
    /// <summary>
    /// Read from ad-config-preference; one dashboard advertisement is placed per Step items.
    /// </summary>
    public class AdConfigFeatureModel
    {
        [JsonProperty("step")]
        public int Step { get; set; }
    }
}
