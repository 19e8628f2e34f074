/*
 * Reads a list of supported stores under the entity key. Each store has an id, a rule id, a name
 * and a discount.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Dralevik.Mobile.Models.ResponseModel;

namespace Dralevik.Mobile.Models.ResponseModels
{
    public class TormeTorStoresResponseModel : BaseJavaResponseModel
    {
        [JsonProperty("entity")]
        public List<TormeTorSupportedStoreModel> Entity { get; set; }
    }

    public class TormeTorSupportedStoreModel
    {
        [JsonProperty("id")]
        public int Id { get; set; }

        /// <summary>
        /// This key uses a hyphen, rule-id, unlike the snake_case keys elsewhere, so the explicit
        /// attribute is what binds it.
        /// </summary>
        [JsonProperty("rule-id")]
        public int RuleId { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("discount")]
        public double Discount { get; set; }
    }
}
