/*
 * Treats an email as internal when it equals one fixed test address, or when the text after its
 * last '@' contains any of three fixed substrings, so subdomains also match; an email with no '@'
 * is checked as a whole.
 */
using System;
using System.Linq;


namespace Dralevik.Mobile.Helpers
{
    public static class UserHelper
    {
        public static bool IsInternalUser(string email)
        {
            //internal user
            if (email == "qa-tester@mail.example")
            {
                return true;
            }

            //dralevik user
            var domain = email.Split('@').LastOrDefault();
            return (!string.IsNullOrEmpty(domain) && (domain.Contains("ralleria") || domain.Contains("dralevik") || domain.Contains("seldelio")));
        }
    }
}
