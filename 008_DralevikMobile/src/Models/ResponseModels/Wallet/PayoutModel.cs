/*
 * One payout amount and its confirmation time, which is null when absent.
 */
using System;

namespace Dralevik.Mobile.Models.ResponseModels.Wallet
{
    public class PayoutModel
    {
        public DateTime? ConfirmedAt { get; set; }

        public double Value { get; set; }
    }
}
