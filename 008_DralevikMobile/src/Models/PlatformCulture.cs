using System;

namespace Dralevik.Mobile.Models
{
    /// <summary>
    /// A platform locale name such as "en-US" or "gsw"; Android's "_" separator is taken as "-".
    /// </summary>
    public class PlatformCulture
    {
        public PlatformCulture(string platformCultureString)
        {
            if (string.IsNullOrEmpty(platformCultureString))
            {
                throw new ArgumentException("Expected culture identifier", nameof(platformCultureString));
            }

            var platformString = platformCultureString.Replace("_", "-");
            var dashIndex = platformString.IndexOf("-", StringComparison.Ordinal);
            LanguageCode = dashIndex > 0 ? platformString.Substring(0, dashIndex) : platformString;
        }

        public string LanguageCode { get; }
    }
}
