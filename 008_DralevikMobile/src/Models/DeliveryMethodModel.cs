/*
 * Names a delivery method and lists its rates, mapped from the JSON keys name and rates.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Dralevik.Mobile.Models
{
    public class DeliveryMethodModel
    {
        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("rates")]
        public List<RateModel> Rates { get; set; }
    }
}
