/*
 * Wallet earning entry from snake_case JSON: string id, optional creation time, state and type
 * strings, click and order ids, value and price, the related store under "rule" and a nullable
 * flag from "tormetor".
 */
using System;
using Newtonsoft.Json;
using Dralevik.Mobile.Models.ResponseModels.Wallet;

namespace Dralevik.Mobile.Models.ResponseModel.Wallet
{
    public class TransactionResponseModel
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("created_at")]
        public DateTime? CreatedAt { get; set; }

        [JsonProperty("state")]
        public string State { get; set; }

        [JsonProperty("type")]
        public string Type { get; set; }

        [JsonProperty("click_id")]
        public string ClickId { get; set; }

        [JsonProperty("order_id")]
        public string OrderId { get; set; }

        /// <summary>
        /// Value and Price are non-nullable doubles, so missing keys read as 0.
        /// </summary>
        [JsonProperty("value")]
        public double Value { get; set; }

        [JsonProperty("price")]
        public double Price { get; set; }
        
        [JsonProperty("rule")]
        public StoreModel Rule { get; set; }

        [JsonProperty("tormetor")]
        public bool? IsTormeTor { get; set; }
    }
}
