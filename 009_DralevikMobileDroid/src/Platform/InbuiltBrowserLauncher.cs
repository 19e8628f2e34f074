/*
 * Opens a URL in a Chrome Custom Tab launched from MainActivity and returns a task that stays
 * pending until Finish is called. Finish completes the stored completion source and then clears
 * it, so the two methods share that one field.
 */
using System;
using System.Threading.Tasks;
using AndroidX.Browser.CustomTabs;
using Dralevik.Mobile.Interfaces.Platform;

namespace Dralevik.Mobile.Droid.Platform
{
    public class InbuiltBrowserLauncher : IInbuiltBrowserLauncher
    {
        private TaskCompletionSource<object> _chromeCustomTabCompletionSource;

        public Task OpenUriAsync(string url)
        {
            // A second call replaces the source, and the earlier caller's task is then never
            // completed.
            _chromeCustomTabCompletionSource = new TaskCompletionSource<object>();
            var customTabsIntent = new CustomTabsIntent.Builder()
                .AddDefaultShareMenuItem()
                .SetShowTitle(true)
                .Build();

            customTabsIntent.LaunchUrl(MainActivity.Instance, global::Android.Net.Uri.Parse(url));

            return _chromeCustomTabCompletionSource.Task;
        }

        public void Finish()
        {
            _chromeCustomTabCompletionSource?.SetResult(null);
            _chromeCustomTabCompletionSource = null;
        }
    }
}
