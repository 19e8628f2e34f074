/*
 * Requires an exact count of digit characters anywhere in the string, ignoring every other
 * character.
 */
using System.Linq;

namespace Dralevik.Mobile.Validations.Rules
{
    public class NumberOfDigitsRule : IValidationRule<string>
    {
        private readonly int _numberOfDigits;
        public string ValidationMessage { get; set; }

        public NumberOfDigitsRule(int numberOfDigits, string validationMessage = null)
        {
            _numberOfDigits = numberOfDigits;
            ValidationMessage = validationMessage;
        }

        public bool Check(string value)
        {
            // With a required count of 4, "12-34" passes. Null gives a null count, which never
            // equals the target, so null fails.
            return value?.Count(char.IsDigit) == _numberOfDigits;
        }
    }
}
