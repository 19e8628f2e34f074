/*
 * Caps string length, treating null and empty as valid. The default message has the limit
 * formatted into it.
 */
using Dralevik.Mobile.Resources;

namespace Dralevik.Mobile.Validations.Rules
{
    public class MaxNumberOfCharactersRule : IValidationRule<string>
    {
        private readonly int maxNumberOfCharacters;
        public string ValidationMessage { get; set; }

        public MaxNumberOfCharactersRule(int maxNumberOfCharacters, string validationMessage = null)
        {
            this.maxNumberOfCharacters = maxNumberOfCharacters;
            ValidationMessage = validationMessage ?? string.Format(AppResources.LoginMaxNumberOfCharactersError, maxNumberOfCharacters);
        }

        public bool Check(string value)
        {
            // The limit is inclusive: with a maximum of 5, "abcde" passes and "abcdef" fails.
            return string.IsNullOrEmpty(value) || !(value.Length > maxNumberOfCharacters);
        }
    }
}
