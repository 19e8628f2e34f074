/*
 * Collects a wallet's history as three lists: payouts, cashbacks and clicks.
 */
using System.Collections.Generic;

namespace Dralevik.Mobile.Models.ResponseModels.Wallet
{
    public class WalletDataModel
    {
        public List<PayoutModel> Payouts { get; set; }

        public List<CashbackModel> Cashbacks { get; set; }

        public List<CashbackClickModel> Clicks { get; set; }
    }
}
