/*
 * Looks up AppResources strings for one culture that is fixed once. The static constructor asks
 * ILocalize for the locale on the first use of the class and builds a ResourceManager over the
 * AppResources assembly. GetString then uses that culture for every lookup.
 */
using System.Globalization;
using System.Reflection;
using System.Resources;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Interfaces.Platform;
using Dralevik.Mobile.Resources;
using Dralevik.Mobile.Services;

namespace Dralevik.Mobile.Helpers
{
    public static class LocalizationHelper
    {
        private const string ResourceId = "Dralevik.Mobile.Resources.AppResources";

        private static readonly ResourceManager resourceManager;

        public static readonly CultureInfo CurentCultureInfo;

        /// <summary>
        /// Later changes to the device locale are not picked up, because this runs only once per
        /// process.
        /// </summary>
        static LocalizationHelper()
        {
            CurentCultureInfo = DependencyService.Container.Resolve<ILocalize>()
                                                 .GetCurrentLocale();
            resourceManager = new ResourceManager(ResourceId, typeof(AppResources).GetTypeInfo().Assembly);
        }

        public static string GetString(string key)
        {
            var translatedText = resourceManager.GetString(key, CurentCultureInfo);

            // A missing resource returns the key itself, so callers always get a non-null string
            // for a non-null key.
            if (translatedText == null)
            {
                translatedText = key;
            }

            return translatedText;
        }
    }
}
