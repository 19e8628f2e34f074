/*
 * Enforces a minimum length, optionally only when a caller-supplied predicate says validation
 * applies.
 */
using System;

namespace Dralevik.Mobile.Validations.Rules
{
    public class MinNumberOfCharactersRule : IValidationRule<string>
    {
        private readonly int minNumberOfCharacters;
        private readonly Func<bool> validateIfPredicate;
        public string ValidationMessage { get; set; }

        public MinNumberOfCharactersRule(int minNumberOfCharacters, string validationMessage, Func<bool> validateIfPredicate)
        {
            this.minNumberOfCharacters = minNumberOfCharacters;
            this.validateIfPredicate = validateIfPredicate;
            // This overload always formats the limit into the message, so a null message makes
            // string.Format throw.
            ValidationMessage = string.Format(validationMessage, minNumberOfCharacters);
        }

        public MinNumberOfCharactersRule(int minNumberOfCharacters, string validationMessage = null)
        {
            this.minNumberOfCharacters = minNumberOfCharacters;
            // No predicate is stored here, so Check always enforces the length.
            ValidationMessage = validationMessage ?? string.Empty;
        }

        public bool Check(string value)
        {
            // && binds tighter than ||, so a predicate returning false skips the check and yields
            // true. Otherwise a null value compares as false, and with a minimum of 3, "ab" fails
            // while "abc" passes.
            return validateIfPredicate != null && !validateIfPredicate.Invoke() || value?.Length >= minNumberOfCharacters;
        }
    }
}
