/*
 * Turns a wallet payout model into display values: a two-part money string and a confirmation
 * month and day, alongside the PayPal email passed in.
 */
using System;
using System.Globalization;
using Dralevik.Mobile.Models.ResponseModels.Wallet;
using Dralevik.Mobile.ViewModels.Base;
using Xamarin.Forms;

namespace Dralevik.Mobile.ViewModels.Items
{
    public class PayoutViewModel : ExtendedBindableObject
    {
        public FormattedString PayoutValue { get; set; }

        public string ShortMonthName { get; set; }

        public string DateDay { get; }

        public string PayPalAccountEmail { get; }

        public PayoutViewModel(PayoutModel payoutModel, string paypalEmail)
        {
            PayPalAccountEmail = paypalEmail;
            PayoutValue = GetPayoutFormattedString(payoutModel.Value);

            // With no confirmation date, ShortMonthName and DateDay stay null.
            if (payoutModel.ConfirmedAt.HasValue)
            {
                ShortMonthName = payoutModel.ConfirmedAt.Value.ToString("MMM", CultureInfo.InvariantCulture).ToUpper();
                DateDay = payoutModel.ConfirmedAt.Value.Day.ToString("00");
            }
        }

        private FormattedString GetPayoutFormattedString(double value)
        {
            // The value is rounded to two decimals and split on either separator, so a culture
            // using a comma works too; for example 12.5 gives "12.50" and then the parts "12" and
            // "50".
            var moneyParts = string.Format("{0:0.00}", value).Split(',', '.');
            if (moneyParts.Length != 2)
            {
                return string.Empty;
            }

            // The two spans read "$12" and ".50", so a view can style the cents separately.
            var formattedString = new FormattedString();
            formattedString.Spans.Add(new Span { Text = "$" + moneyParts[0] });
            formattedString.Spans.Add(new Span { Text = "." + moneyParts[1] });
            return formattedString;
        }
    }
}
