/*
 * Requires an exact string length. It sets no message of its own, so ValidationMessage stays null
 * unless a caller assigns it.
 */
namespace Dralevik.Mobile.Validations.Rules
{
    public class NumberOfCharactersRule : IValidationRule<string>
    {
        private readonly int _numberOfCharacters;
        public string ValidationMessage { get; set; }

        public NumberOfCharactersRule(int numberOfCharacters)
        {
            _numberOfCharacters = numberOfCharacters;
        }

        public bool Check(string value)
        {
            // For null input the lifted comparison is false, so null always fails.
            return value?.Length == _numberOfCharacters;
        }
    }
}
