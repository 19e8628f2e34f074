/*
 * Validates a full name. The trimmed value must split into at least two space-separated parts and
 * may contain only Latin letters, whitespace and hyphens.
 */
using System;
using System.Text.RegularExpressions;
using Dralevik.Mobile.Resources;

namespace Dralevik.Mobile.Validations.Rules
{
    public class FirstAndLastNameRule : IValidationRule<string>
    {
        public string ValidationMessage { get; set; }
        private readonly Regex _latinLettersRegex = new Regex("^[a-zA-Z\\s-]*$");

        public FirstAndLastNameRule(string validationMessage = null)
        {
            ValidationMessage = validationMessage ?? AppResources.CanContainOnlyLatinLetters;
        }

        public bool Check(string value)
        {
            // Blank input fails but keeps the current message unchanged.
            if (string.IsNullOrWhiteSpace(value))
            {
                return false;
            }

            var name = value.Trim();
            // The split uses only the space character, so "John\tDoe" counts as one part and
            // fails. "John  Doe", with two spaces, yields three parts and passes this check.
            if (name.Split(new []{' '}).Length == 1)
            {
                // Check overwrites ValidationMessage on each failure, so it reports the most
                // recent failure reason rather than the constructor message.
                ValidationMessage = AppResources.EnterYourFirstAndLastName;
                return false;
            }
            
            var valid = _latinLettersRegex.Match(name).Success;
            if (!valid)
            {
                ValidationMessage = AppResources.NameMustOnlyContainLettersSpaces;
            }
            
            return valid;
        }
    }
}
