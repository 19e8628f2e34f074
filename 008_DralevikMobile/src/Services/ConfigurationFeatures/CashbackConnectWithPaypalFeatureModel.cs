using Newtonsoft.Json;

namespace Dralevik.Mobile.Services.ConfigurationFeatures
{
    /// <summary>
    /// Read from cashback-connect-with-paypal; Value turns the "Connect PayPal" action on.
    /// </summary>
    public class CashbackConnectWithPaypalFeatureModel
    {
        [JsonProperty("value")]
        public bool Value { get; set; }
    }
}
