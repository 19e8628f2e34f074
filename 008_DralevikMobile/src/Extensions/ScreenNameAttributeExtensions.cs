/*
 * Builds a lowercase analytics screen name from an explicit page name or the page's ScreenName
 * property, and sends it to AnalyticsService. Nothing is tracked when neither name is available.
 */
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Services;
using System;
using Xamarin.Forms;

namespace Dralevik.Mobile.Extensions
{
    public static class ScreenNameAttributeExtensions
    {
        public static string GetScreenName(this VisualElement page, ScreenType screenType, string attribute = null, string pageName = null)
        {
            // The property is read by reflection, so any page type with a ScreenName property
            // works; a missing property gives null, and a non-string value fails the cast.
            var screenName = (string)page.GetType().GetProperty("ScreenName")?.GetValue(page);
            if (!string.IsNullOrEmpty(screenName) || !string.IsNullOrEmpty(pageName))
            {
                var fullAttribute = string.IsNullOrEmpty(attribute) ? string.Empty : $"_{attribute}";
                var fullScreenType = screenType == ScreenType.Screen ? string.Empty : $"_{screenType}";
                // pageName wins over the property. For example, "Home" with attribute "Offers" and
                // ScreenType.Screen gives "home_offers", and any other screen type appends "_"
                // plus its enum name.
                var finalScreenName = $"{pageName ?? screenName}{fullAttribute}{fullScreenType}";

                return finalScreenName.ToLower();
            }

            return default;
        }

        public static void TrackScreenName(this VisualElement page, ScreenType screenType, string attribute = null, string pageName = null)
        {
            var screenName = page.GetScreenName(screenType, attribute, pageName);

            if (!string.IsNullOrEmpty(screenName))
            {
                AnalyticsService.Instance.TrackScreen(screenName);
            }
        }
    }
}
