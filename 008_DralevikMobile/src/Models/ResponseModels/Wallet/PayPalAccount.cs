/*
 * A linked PayPal account with its email, full name and confirmed flag, each bound to an explicit
 * key.
 */
using Newtonsoft.Json;

namespace Dralevik.Mobile.Models.ResponseModels.Wallet
{
    public class PayPalAccount
    {
        [JsonProperty("email")]
        public string Email { get; set; }

        [JsonProperty("full_name")]
        public string FullName { get; set; }

        [JsonProperty("confirmed")]
        public bool Confirmed { get; set; }
    }
}
