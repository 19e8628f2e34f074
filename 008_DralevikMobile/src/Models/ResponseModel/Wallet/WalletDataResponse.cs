/*
 * Wallet snapshot holding payout, earning and click lists.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Dralevik.Mobile.Models.ResponseModels.Wallet;

namespace Dralevik.Mobile.Models.ResponseModel.Wallet
{
    public class WalletDataResponse
    {
        [JsonProperty("payouts")]
        public List<PayoutModel> Payouts { get; set; }
        
        /// <summary>
        /// The earnings list is exposed as Transaction but mapped from the key "earnings".
        /// </summary>
        [JsonProperty("earnings")]
        public List<TransactionResponseModel> Transaction { get; set; }
        
        [JsonProperty("clicks")]
        public List<CashbackClickModel> Clicks { get; set; }
    }
}
