using Newtonsoft.Json;

namespace Dralevik.Mobile.Services.ConfigurationFeatures
{
    /// <summary>
    /// Read from days-between-payouts; the number of days shown in the wallet texts.
    /// </summary>
    public class DaysBetweenPayoutsFeatureModel
    {
        [JsonProperty("value")]
        public int Value { get; set; }
    }
}
