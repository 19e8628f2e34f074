/*
 * Envelope for a scrape result holding a status, a discount, shipping rates and the scraped
 * product data.
 */
using Newtonsoft.Json;

namespace Dralevik.Mobile.Models.ResponseModels.Tags
{
    public class ProductScrappingEntityModel
    {
        [JsonProperty("status")]
        public ProductScrappingStatus Status { get; set; }

        [JsonProperty("discount")]
        public double Discount { get; set; }

        /// <summary>
        /// The rule key fills ShippingRates, and the out key below fills the scraped product data.
        /// </summary>
        [JsonProperty("rule")]
        public ShippingRates ShippingRates { get; set; }

        [JsonProperty("out")]
        public ProductScrappingModel ProductScrappingModel { get; set; }

        /// <summary>
        /// The enum is nested in the entity class, so other code names it
        /// ProductScrappingEntityModel.ProductScrappingStatus.
        /// </summary>
        public enum ProductScrappingStatus
        {
            Success,
            Error
        }
    }
}
