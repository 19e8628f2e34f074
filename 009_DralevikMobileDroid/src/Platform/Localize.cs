/*
 * Converts between Android locales and .NET cultures. GetCurrentLocale turns the default Java
 * locale into a hyphenated tag, remaps a few specific tags, and tries to build a CultureInfo. If
 * that fails, it retries with the language code alone. If that also fails, it logs both exceptions
 * and returns English. SetLocale only changes the current thread's culture and UI culture.
 */
using System;
using Java.Util;
using System.Globalization;
using System.Threading;
using Dralevik.Mobile.Interfaces.Platform;
using Dralevik.Mobile.Models;
using Dralevik.Mobile.Services;

namespace Dralevik.Mobile.Droid.Platform
{
    public class Localize : ILocalize
    {
        public void SetLocale(CultureInfo cultureInfo)
        {
            Thread.CurrentThread.CurrentCulture = cultureInfo;
            Thread.CurrentThread.CurrentUICulture = cultureInfo;
        }

        public CultureInfo GetCurrentLocale()
        {
            var androidLocale = Java.Util.Locale.Default;
            // For example, ms_MY becomes ms-MY and then ms; in_ID becomes in-ID and then id-ID;
            // gsw_CH becomes de-CH.
            var netLanguage = AndroidToDotnetLanguage(androidLocale.ToString().Replace("_", "-"));
            try
            {
                return new CultureInfo(netLanguage);
            }
            catch (System.Globalization.CultureNotFoundException ex)
            {
                try
                {
                    // The retry uses only PlatformCulture's language code, with gsw mapped to
                    // de-CH.
                    var fallback = ToDotnetFallbackLanguage(new PlatformCulture(netLanguage));
                    return new CultureInfo(fallback);
                }
                catch (System.Globalization.CultureNotFoundException ex2)
                {
                    AnalyticsService.TrackException(ex, nameof(GetCurrentLocale));
                    AnalyticsService.TrackException(ex2, nameof(GetCurrentLocale));
                    return new CultureInfo("en");                    
                }
            }
        }

        string AndroidToDotnetLanguage(string androidLanguage)
        {
            var netLanguage = androidLanguage;

            switch (androidLanguage)
            {
                case "ms-BN":
                case "ms-MY":
                case "ms-SG":
                    netLanguage = "ms";
                    break;
                case "in-ID":
                    netLanguage = "id-ID";
                    break;
                case "gsw-CH":
                    netLanguage = "de-CH";
                    break;
            }

            return netLanguage;
        }

        string ToDotnetFallbackLanguage(PlatformCulture platCulture)
        {
            var netLanguage = platCulture.LanguageCode;

            switch (platCulture.LanguageCode)
            {
                case "gsw":
                    netLanguage = "de-CH";
                    break;
            }

            return netLanguage;
        }

        public string GetCurrentDeviceRegion()
        {
            // Java's Locale.getCountry returns an empty string when the default locale names no
            // country.
            return Java.Util.Locale.Default.Country;
        }
    }
}
