/*
 * Checkout order payload in camelCase JSON: money fields as doubles, currency, product name,
 * quantity and URL, the rule, shipping address and payment method ids, the chosen product
 * properties and a shipping model. Nothing here derives Amount from SubTotal, Discount and
 * EstimatedTaxes, so each value is set separately.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Dralevik.Mobile.Models.ResponseModel;

namespace Dralevik.Mobile.Models.RequestModels
{
    public class OrderRequestModel
    {
        [JsonProperty("amount")]
        public double Amount { get; set; }

        [JsonProperty("subtotal")]
        public double SubTotal { get; set; }

        [JsonProperty("discount")]
        public double Discount { get; set; }

        [JsonProperty("estimatedTaxes")]
        public double EstimatedTaxes { get; set; }
        
        [JsonProperty("currency")]
        public string Currency { get; set; }
        
        /// <summary>
        /// Name goes out under the key "itemName", not "name".
        /// </summary>
        [JsonProperty("itemName")]
        public string Name { get; set; }
        
        [JsonProperty("quantity")]
        public int Quantity { get; set; }
        
        [JsonProperty("url")]
        public string Url { get; set; }

        [JsonProperty("ruleId")]
        public int RuleId { get; set; }

        /// <summary>
        /// Address and payment ids are long, matching the long Id on CardModel.
        /// </summary>
        [JsonProperty("shippingAddressId")]
        public long ShippingAddressId { get; set; }

        [JsonProperty("paymentMethodId")]
        public long PaymentMethodId { get; set; }

        /// <summary>
        /// The product properties travel under the key "tagProperties".
        /// </summary>
        [JsonProperty("tagProperties")]
        public Dictionary<string, string> ProductProperties { get; set; }
        
        [JsonProperty("shipping")]
        public ShippingModel Shipping { get; set; }
    }
}
