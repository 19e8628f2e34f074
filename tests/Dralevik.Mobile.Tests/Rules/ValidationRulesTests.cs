/*
 * Checks the form validation rules: EmailRule, the sign-up password chain built on
 * ValidatableObject, and the card number and expiry rules. Each rule's Check takes a string and
 * returns whether it passes, while Validate runs the object's rule list against Value and fills
 * Error and Errors.
 */
using System;
using Dralevik.Mobile.Resources;
using Dralevik.Mobile.Validations;
using Dralevik.Mobile.Validations.Rules;
using Xunit;

namespace Dralevik.Mobile.Tests.Rules
{
    public class ValidationRulesTests
    {
        [Fact]
        public void EmailRuleTakesOnlyAnAddressWithADomain()
        {
            var rule = new EmailRule();

            Assert.True(rule.Check("jane.doe@mail.example"));
            Assert.True(rule.Check("jane+shop@mail.co.uk"));
            // A domain without a dot, a missing domain, an inner space, blank text and null are
            // all refused.
            Assert.False(rule.Check("jane@mail"));
            Assert.False(rule.Check("jane@"));
            Assert.False(rule.Check("jane doe@mail.example"));
            Assert.False(rule.Check(" "));
            Assert.False(rule.Check(null));
        }

        [Fact]
        public void SignUpPasswordNeedsEightCharactersNoSpaceAndTheSameConfirmation()
        {
            // The password field as the sign-up form sets it up.
            var confirmation = new ValidatableObject<string>();
            var password = new ValidatableObject<string>
            {
                Validations =
                {
                    new IsNotNullOrEmptyRule(),
                    new MinNumberOfCharactersRule(8, AppResources.LoginShortPasswordError),
                    new MaxNumberOfCharactersRule(128),
                    new InvalidSymbolsRule(),
                    new PasswordsMatchRule(() => confirmation.Value)
                }
            };

            // "short" has five characters and passes every other rule, so the error shown is the
            // one given to MinNumberOfCharactersRule.
            password.Value = confirmation.Value = "short";
            Assert.False(password.Validate());
            Assert.Equal(AppResources.LoginShortPasswordError, password.Error);

            // Thirteen characters clear the minimum, so only the spaces fail.
            password.Value = confirmation.Value = "has space 123";
            Assert.False(password.Validate());

            password.Value = "long-enough-1";
            confirmation.Value = "long-enough-2";
            Assert.False(password.Validate());
            Assert.Equal(AppResources.LoginPasswordConfirmationError, password.Error);

            // 129 characters exceed the limit of 128.
            password.Value = confirmation.Value = new string('x', 129);
            Assert.False(password.Validate());

            password.Value = confirmation.Value = "long-enough-1";
            Assert.True(password.Validate());
            Assert.Equal(string.Empty, password.Error);
            Assert.Empty(password.Errors);
        }

        [Fact]
        public void CardRulesTakeTwelveToNineteenDigitsAndAnExpiryNotInAPastYear()
        {
            var number = new CardNumberRule();
            // Spaces are not counted: this is 16 digits, while 11 and 20 digits fall outside
            // twelve to nineteen.
            Assert.True(number.Check("4242 4242 4242 4242"));
            Assert.True(number.Check("424242424242"));
            Assert.False(number.Check("4242 4242 424"));
            Assert.False(number.Check("4242 4242 4242 4242 4242"));
            Assert.False(number.Check("4242 abcd 4242 4242"));

            var expiry = new CardExpiryDateRule();
            // Year % 100 keeps the last two digits, as in MM/YY text; January of this year passes
            // at any time of year, so only the year is compared with today.
            var year = DateTime.Today.Year % 100;
            Assert.True(expiry.Check($"12/{year + 1:00}"));
            Assert.True(expiry.Check($"01/{year:00}"));
            Assert.False(expiry.Check($"12/{year - 1:00}"));
            // Month 13 and text without the slash fail too.
            Assert.False(expiry.Check($"13/{year + 1:00}"));
            Assert.False(expiry.Check($"12{year + 1:00}"));
            Assert.False(expiry.Check(""));
        }
    }
}
