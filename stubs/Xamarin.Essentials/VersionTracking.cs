// Stand-in for Xamarin.Essentials: counts the app's launches in the preferences. The first use in a
// process counts that launch; it is the first launch ever when no launch was counted before.
using System;
using System.Globalization;

namespace Xamarin.Essentials
{
    public static class VersionTracking
    {
        private const string SHARED_NAME = "Xamarin.Essentials.VersionTracking";
        private const string LAUNCH_COUNT_KEY = "LaunchCount";

        private static readonly Lazy<int> EarlierLaunches = new Lazy<int>(CountLaunch);

        public static bool IsFirstLaunchEver => EarlierLaunches.Value == 0;

        private static int CountLaunch()
        {
            int.TryParse(Preferences.Get(LAUNCH_COUNT_KEY, "0", SHARED_NAME), NumberStyles.Integer, CultureInfo.InvariantCulture, out int launches);
            Preferences.Set(LAUNCH_COUNT_KEY, (launches + 1).ToString(CultureInfo.InvariantCulture), SHARED_NAME);
            return launches;
        }
    }
}
