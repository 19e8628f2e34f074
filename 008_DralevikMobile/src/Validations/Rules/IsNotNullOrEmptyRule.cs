/*
 * Requires a value with at least one non-whitespace character, falling back to a default resource
 * message.
 */
using Dralevik.Mobile.Resources;

namespace Dralevik.Mobile.Validations.Rules
{
    public class IsNotNullOrEmptyRule: IValidationRule<string>
    {
        public string ValidationMessage { get; set; }

        public IsNotNullOrEmptyRule(string validationMessage = null)
        {
            ValidationMessage = validationMessage ?? AppResources.LoginFillFiledError;
        }

        public bool Check(string value)
        {
            // Whitespace-only input such as "   " fails as well as null and empty input.
            return !string.IsNullOrWhiteSpace(value);
        }
    }
}
