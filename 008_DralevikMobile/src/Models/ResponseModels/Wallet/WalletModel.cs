/*
 * Wallet balances, the linked PayPal account and withdrawal limits.
 */
using Newtonsoft.Json;

namespace Dralevik.Mobile.Models.ResponseModels.Wallet
{
    public class WalletModel
    {
        public int Id { get; set; }

        public double Balance { get; set; }

        [JsonProperty("paypal_account")]
        public PayPalAccount PayPalAccount { get; set; }

        public bool WithdrawPossible { get; set; }

        /// <summary>
        /// Declared as float, unlike the double balances, so comparing it with Balance widens this
        /// value to double.
        /// </summary>
        [JsonProperty("minimal_withdraw_amount")]
        public float MinimalWithdrawAmount { get; set; }

        [JsonProperty("donation_balance")]
        public float DonationBalance { get; set; }

        public int DaysRemaining { get; set; }

        public double PendingBalance { get; set; }

        /// <summary>
        /// Makes a shallow copy: numbers and flags are copied, but PayPalAccount is the same
        /// object, so editing its fields through the clone also changes the original.
        /// </summary>
        public WalletModel Clone()
        {
            return (WalletModel) MemberwiseClone();
        }
    }
}
