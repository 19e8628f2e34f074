/*
 * Past purchase record read from snake_case JSON, with amounts kept as strings. Two computed
 * properties, both left out of JSON, shape it for display: Price parses the final amount, falling
 * back to the initial one, and ImageUrl reads the "image_url" entry from the tag properties. Both
 * return null instead of throwing when the data is missing or cannot be parsed.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Newtonsoft.Json;

namespace Dralevik.Mobile.Models.ResponseModel
{
    public class PurchaseResponseModel
    {
        [JsonProperty("id")]
        public int Id { get; set; }
        [JsonProperty("final_amount")]
        public string FinalAmount { get; set; }
        [JsonProperty("initial_amount")]
        public string InitialAmount { get; set; }
        [JsonProperty("currency")]
        public string Currency { get; set; }
        [JsonProperty("status")]
        public string Status { get; set; }
        [JsonProperty("item_name")]
        public string Name { get; set; }
        [JsonProperty("quantity")]
        public int Quantity { get; set; }
        [JsonProperty("url")]
        public string Url { get; set; }
        /// <summary>
        /// Non-nullable, so a missing "created_at" leaves default(DateTime).
        /// </summary>
        [JsonProperty("created_at")]
        public DateTime CreatedAt { get; set; }
        [JsonProperty("retailer_name")]
        public string RetailerName { get; set; }
        [JsonProperty("retailer_logo")]
        public string RetailerLogo { get; set; }
        [JsonProperty("tag_properties")]
        public Dictionary<string, string> TagProperties { get; set; }

        [JsonIgnore]
        public string Price
        {
            get
            {
                // ?? falls back only on null, so an empty FinalAmount wins over InitialAmount and
                // then gives null.
                var amount = FinalAmount ?? InitialAmount;
                // Parsing uses the invariant culture, so the result does not depend on the device
                // locale.
                if (!string.IsNullOrEmpty(amount) && double.TryParse(amount,
                        NumberStyles.Any,
                        CultureInfo.InvariantCulture,
                        out var price))
                {
                    // Example: "1234.5" parses and N2 formats it as "1,234.50"; "12" becomes
                    // "12.00".
                    return price.ToString("N2", CultureInfo.InvariantCulture);
                }

                return null;
            }
        }

        [JsonIgnore]
        public string ImageUrl
        {
            get
            {
                // A null dictionary or a missing "image_url" entry gives null.
                if (TagProperties != null && TagProperties.TryGetValue("image_url", out string url))
                {
                    return url;
                }

                return null;
            }
        }
    }
}
