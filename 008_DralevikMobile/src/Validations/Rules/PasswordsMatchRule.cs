/*
 * Checks that a confirmation value equals another password read through a delegate.
 */
using System;
using Dralevik.Mobile.Resources;

namespace Dralevik.Mobile.Validations.Rules
{
    public class PasswordsMatchRule : IValidationRule<string>
    {
        public PasswordsMatchRule(Func<string> passwordFunc)
        {
            this.passwordFunc = passwordFunc;
            ValidationMessage = AppResources.LoginPasswordConfirmationError;
        }

        private readonly Func<string> passwordFunc;
        public string ValidationMessage { get; set; }

        public bool Check(string value)
        {
            // The delegate runs on every Check, so later edits to the first password are compared.
            // Two null values count as a match.
            return value == passwordFunc.Invoke();
        }
    }
}
