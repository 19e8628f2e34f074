/*
 * A cashback entry with its state, linked click and order ids, amount and store.
 */
using System;

namespace Dralevik.Mobile.Models.ResponseModels.Wallet
{
    public class CashbackModel
    {
        public string Id { get; set; }

        public DateTime? CreatedAt { get; set; }

        public string State { get; set; }

        public string ClickId { get; set; }

        public string OrderId { get; set; }

        public double Value { get; set; }

        public StoreModel Rule { get; set; }

        /// <summary>
        /// Nullable, so a missing stake stays null rather than 0.
        /// </summary>
        public double? Stake { get; set; }
    }
}
