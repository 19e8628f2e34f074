/*
 * Checks a card expiry string of the form month/two-digit-year and fails it on blank input, a
 * wrong shape, a bad month or a past year.
 */
using System;
using Dralevik.Mobile.Resources;

namespace Dralevik.Mobile.Validations.Rules
{
    public class CardExpiryDateRule : IValidationRule<string>
    {
        public  string ValidationMessage { get; set; }
        public CardExpiryDateRule()
        {
            ValidationMessage = AppResources.ExpiryDateHasPassed;
        }

        public bool Check(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
                return false;

            // Exactly one slash is required; "05/2/30" splits into three parts and fails.
            var expiry = value.Split('/');

            if (expiry.Length != 2)
                return false;

            if (!int.TryParse(expiry [0], out int month) || month > 12)
                return false;

            // The two-digit year is offset by 2000 and compared only with the current year, so any
            // month of this year passes.
            if (!int.TryParse(expiry [1], out int year) || year + 2000 < DateTime.Today.Year)
                return false;

            return true;
        }
    }
}
