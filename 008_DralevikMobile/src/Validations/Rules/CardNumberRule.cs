/*
 * Accepts a card number whose text, with spaces removed, is 12 to 19 characters long and parses as
 * a decimal.
 */
using System;
using Dralevik.Mobile.Resources;

namespace Dralevik.Mobile.Validations.Rules
{
    public class CardNumberRule : IValidationRule<string>
    {
        public  string ValidationMessage { get; set; }
        public CardNumberRule()
        {
            ValidationMessage = AppResources.InvalidCardNumber;
        }


        public bool Check(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
                return false;

            var cardNumber = value.Replace(" ", "");

            // A decimal can hold any 19-digit value; a long could overflow there. For example,
            // "4111 1111 1111 1111" becomes 16 digits and passes.
            return cardNumber.Length >= 12 && cardNumber.Length <= 19 && decimal.TryParse(cardNumber, out decimal result);
        }

    }
}
