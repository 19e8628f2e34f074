/*
 * Formats a badge count: zero or less gives an empty string, a count above the maximum gives the
 * maximum with a plus (150 with maximum 99 gives 99+), and any other count uses invariant digit
 * grouping, such as 1,234.
 */
using System.Globalization;

namespace Dralevik.Mobile.Helpers
{
    public static class BadgeHelper
    {
        public static string GetFormattedBadgeCountString(int count, int maxBadgeCount)
        {
            var badgeCountText = string.Empty;
            if (count > 0)
            {
                badgeCountText = count > maxBadgeCount
                    ? $"{maxBadgeCount}+"
                    : string.Format(CultureInfo.InvariantCulture, "{0:n0}", count);
            }

            return badgeCountText;
        }
    }
}
