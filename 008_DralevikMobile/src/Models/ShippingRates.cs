/*
 * A shipping rule, with its id and name read from the JSON keys id and name, and the delivery
 * methods it offers.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Dralevik.Mobile.Models
{
    public class ShippingRates
    {
        [JsonProperty("id")]
        public int RuleId { get; set; }

        [JsonProperty("name")]
        public string RuleName { get; set; }

        [JsonProperty("methods")]
        public List<DeliveryMethodModel> Methods { get; set; }
    }
}
