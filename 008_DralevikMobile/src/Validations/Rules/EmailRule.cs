/*
 * Validates an email address with a regular expression, using a single fixed error message that is
 * set in the constructor.
 */
using System.Text.RegularExpressions;
using Dralevik.Mobile.Resources;

namespace Dralevik.Mobile.Validations.Rules
{
    public class EmailRule : IValidationRule<string>
    {
        private readonly Regex _emailRegex = new Regex("^\\w+([-+.']\\w+)*@\\w+([-.]\\w+)*\\.\\w+([-.]\\w+)*$");
        public string ValidationMessage { get; set; }

        public EmailRule()
        {
            ValidationMessage = AppResources.LoginWrongEmailError;
        }

        public bool Check(string value)
        {
            // Null or whitespace-only input fails before the regex runs.
            if (string.IsNullOrWhiteSpace(value))
            {
                return false;
            }
            var match = _emailRegex.Match(value);
            return match.Success;
        }
    }
}
