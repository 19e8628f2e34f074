/*
 * Rejects strings that contain any listed symbol, putting the symbol's display name into the error
 * message.
 */
using System.Collections.Generic;
using Dralevik.Mobile.Resources;

namespace Dralevik.Mobile.Validations.Rules
{
    public class InvalidSymbolsRule : IValidationRule<string>
    {
        public string ValidationMessage { get; set; }

        /// <summary>
        /// Maps each forbidden substring to the readable name shown in the message.
        /// </summary>
        private readonly Dictionary<string, string> INVALID_SYMBOLS_DICTIONARY = new Dictionary<string, string>
        {
            {" ", AppResources.Whitespace}
        };

        public bool Check(string value)
        {
            // Empty input fails without setting a message. No constructor assigns
            // ValidationMessage, so it stays null until a symbol is found.
            if (string.IsNullOrEmpty(value))
                return false;

            foreach (var invalidSymbol in INVALID_SYMBOLS_DICTIONARY.Keys)
            {
                var invalidNameConvention = INVALID_SYMBOLS_DICTIONARY[invalidSymbol];
                // The first forbidden symbol found decides the message, and the method stops
                // there.
                if (value.Contains(invalidSymbol))
                {
                    ValidationMessage = string.Format(AppResources.CannotContaintSymbols, invalidNameConvention);
                    return false;
                }
            }

            return true;
        }
    }
}
