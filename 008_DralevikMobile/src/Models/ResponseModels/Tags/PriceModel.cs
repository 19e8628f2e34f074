/*
 * Groups three PriceInfoModel values with a CurrencyModel. The original_currency key is read as a
 * plain string, separate from the Currency object.
 */
using Newtonsoft.Json;

namespace Dralevik.Mobile.Models.ResponseModels.Tags
{
    public class PriceModel
    {
        public PriceInfoModel Price { get; set; }
        public PriceInfoModel OriginalPrice { get; set; }
        public PriceInfoModel CurrentPrice { get; set; }
        public CurrencyModel Currency { get; set; }
        [JsonProperty("original_currency")]
        public string OriginalCurrency { get; set; }
    }
}
