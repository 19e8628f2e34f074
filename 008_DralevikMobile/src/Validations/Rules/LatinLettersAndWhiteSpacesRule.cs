/*
 * Validates that a required field holds only Latin letters, whitespace and hyphens, reporting one
 * of two caller-supplied messages.
 */
using System.Text.RegularExpressions;

namespace Dralevik.Mobile.Validations.Rules
{
    public class LatinLettersAndWhiteSpacesRule : IValidationRule<string>
    {
        public string ValidationMessage { get; set; }
        /// <summary>
        /// The pattern allows an empty match, but blank input never reaches it because of the
        /// earlier check.
        /// </summary>
        private readonly Regex _latinLettersRegex = new Regex("^[a-zA-Z\\s-]*$");
        private string _emptyFieldMessage;
        private string _invalidSymbolsMessage;

        public LatinLettersAndWhiteSpacesRule(string emptyFieldMessage, string invalidSymbolsMessage)
        {
            _emptyFieldMessage = emptyFieldMessage;
            _invalidSymbolsMessage = invalidSymbolsMessage;
        }

        public bool Check(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                // Check assigns ValidationMessage on every failure. It stays null until the first
                // failure, and a later success leaves the last failure message in place.
                ValidationMessage = _emptyFieldMessage;
                return false;
            }

            // Example: "Anne-Marie Lee" passes, while "José" fails because é is outside a-z.
            var valid = _latinLettersRegex.Match(value).Success;
            if (!valid)
            {
                ValidationMessage = _invalidSymbolsMessage;
            }

            return valid;
        }
    }
}
