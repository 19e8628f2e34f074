/*
 * Opens other apps, URLs, the app's settings pages and bundled videos on Android. Apart from video
 * playback, activities are started from the application context, so intents built here add
 * NewTask, which Android requires when starting an activity from outside an activity. OpenUrlAsync
 * resolves the installed handlers for a URL and either starts one directly or offers several in a
 * chooser. Most methods finish their work synchronously and return an already-completed task.
 * OpenVideoFileAsync instead waits until the TaskCompletionSource it hands to PlayerActivity is
 * completed.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Net;
using Android.OS;
using Dralevik.Mobile.Droid.Activities;
using Dralevik.Mobile.Interfaces.Platform;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Application = Android.App.Application;

namespace Dralevik.Mobile.Droid.Platform
{
    public class ApplicationLauncher : IApplicationLauncher
    {
        /// <summary>
        /// Title shown on the chooser when more than one app can open a URL.
        /// </summary>
        const string OPEN_WITH_TITLE = "Open with";

        /// <summary>
        /// Browser packages tried in this order when useDefaultBrowser is set; the first one that
        /// can handle the URL wins.
        /// </summary>
        readonly string[] DefaultBrowserPackageNames =
        {
            "com.android.chrome",
            "com.sec.android.app.sbrowser"
        };

        /// <summary>
        /// Read on each use, so the instance never holds its own context reference.
        /// </summary>
        Context _context => Application.Context;

        public async Task OpenAppAsync(string packageId, string fallbackUrl, string deepLinkPath = null)
        {
            // GetLaunchIntentForPackage returns null when the package is not installed or has no
            // launcher activity; in that case the fallback URL is viewed instead.
            var intent = _context.PackageManager.GetLaunchIntentForPackage(packageId);
            if (intent == null)
            {
                intent = new Intent(Intent.ActionView, Uri.Parse(fallbackUrl));
                intent.SetFlags(ActivityFlags.NewTask);
            }

            // deepLinkPath replaces the data of whichever intent was chosen, including the
            // fallback URL intent.
            if (!string.IsNullOrEmpty(deepLinkPath))
            {
                intent.SetData(Uri.Parse(deepLinkPath));
            }

            _context.StartActivity(intent);
            await Task.CompletedTask;
        }

        public async Task OpenCurrentAppAsync()
        {
            // Explicit intent to MainActivity; NewTask is required because the application context
            // is not an activity.
            var intent = new Intent(_context, typeof(MainActivity)).AddFlags(ActivityFlags.NewTask);
            _context.StartActivity(intent);
            await Task.CompletedTask;
        }

        public async Task OpenApplicationSettingsAsync()
        {
            Intent intent = new Intent(Android.Provider.Settings.ActionApplicationDetailsSettings)
                .AddFlags(ActivityFlags.NewTask)
                .SetData(Uri.FromParts("package", _context.PackageName, null));

            // Applying new settings page in Android 8
            if ((int) Build.VERSION.SdkInt >= 26)
            {
                intent = new Intent(Android.Provider.Settings.ActionAppNotificationSettings)
                    .AddFlags(ActivityFlags.NewTask)
                    .PutExtra(Android.Provider.Settings.ExtraAppPackage, _context.PackageName);
            }

            _context.StartActivity(intent);
            await Task.CompletedTask;
        }

        public async Task OpenUrlAsync(string url, bool useDefaultBrowser)
        {
            var genericIntent = new Intent(Intent.ActionView, Uri.Parse(url))
                .AddFlags(ActivityFlags.NewTask);

            // Every activity that can view this URL; the same package can appear more than once.
            var probablyDuplicateResolveInfos = _context.PackageManager
                .QueryIntentActivities(genericIntent, PackageInfoFlags.Activities);

            // Deduplicating by package name comes first because ToDictionary throws on a repeated
            // key. For example, two activities from one browser package leave a single entry, the
            // first one.
            var uniqueResolveInfoDictionary = probablyDuplicateResolveInfos
                .Distinct(new ResolveInfoComparer())
                .ToDictionary(ri => ri.ActivityInfo.PackageName, ri => ri);

            var uniqueResolveInfoLists = new Dictionary<string, ResolveInfo>();

            if (useDefaultBrowser)
            {
                // The break keeps at most one browser, the first listed one that resolved.
                foreach (var packageName in DefaultBrowserPackageNames)
                {
                    if (uniqueResolveInfoDictionary.ContainsKey(packageName))
                    {
                        uniqueResolveInfoLists.Add(packageName, uniqueResolveInfoDictionary[packageName]);
                        break;
                    }
                }
            }

            // Runs when no default browser was requested or none of the listed browsers is
            // installed; every handler except this app itself is offered.
            if (uniqueResolveInfoLists.Count == 0)
            {
                foreach (var resolveInfoPair in uniqueResolveInfoDictionary)
                {
                    if (resolveInfoPair.Key != _context.PackageName)
                        uniqueResolveInfoLists.Add(resolveInfoPair.Key, resolveInfoPair.Value);
                }
            }

            // Each entry becomes an explicit intent pinned to that package and activity, so
            // starting it opens exactly that app.
            var listExeption = uniqueResolveInfoLists
                .Select(pair => new Intent(Intent.ActionView, Uri.Parse(url))
                    .AddFlags(ActivityFlags.NewTask)
                    .SetComponent(new ComponentName(pair.Key, pair.Value.ActivityInfo.Name))
                    .SetPackage(pair.Key))
                .ToList();
            
            if (listExeption.Count == 0)
            {
                // With no targets, for example when only this app handles the URL, the implicit
                // intent is started and the system resolves it.
                _context.StartActivity(genericIntent);
            }
            else if (listExeption.Count == 1)
            {
                _context.StartActivity(listExeption[0]);
            }
            else
            {
                // With several targets, the first becomes the chooser's main intent and the rest
                // are passed as initial intents. For example, three browsers give one main intent
                // plus two initial intents.
                var chooserIntent = Intent.CreateChooser(listExeption[0], OPEN_WITH_TITLE)
                            .AddFlags(ActivityFlags.NewTask)
                            .PutExtra("android.intent.extra.INITIAL_INTENTS", listExeption.Skip(1).ToArray());
                _context.StartActivity(chooserIntent);
            }
            
            await Task.CompletedTask;
        }

        public async Task OpenVideoFileAsync(string fileName)
        {
            TaskCompletionSource<bool> tcs = new TaskCompletionSource<bool>();
            // The source is stored in a static field before the activity starts; a later call
            // replaces it.
            PlayerActivity.TaskCompletionSource = tcs;

            // The raw resource is looked up by the file name without its extension, e.g.
            // "intro.mp4" becomes "intro". GetIdentifier returns 0 when no such resource exists,
            // and that 0 is still passed on.
            int id = _context.Resources.GetIdentifier(System.IO.Path.GetFileNameWithoutExtension(fileName), "raw", _context.PackageName);

            // Started from MainActivity.Instance with SingleTop rather than from the application
            // context, so no NewTask flag is added.
            Intent intent = new Intent(MainActivity.Instance, typeof(PlayerActivity))
                        .AddFlags(ActivityFlags.SingleTop)
                        .PutExtra("FILE_ID_KEY", id.ToString());
            MainActivity.Instance.StartActivity(intent);
            // Completes only when the stored source receives a result; nothing in this method sets
            // one.
            await tcs.Task;
        }

        public Task CloseCurrentVideoPlayer()
        {
            // Does nothing on this platform and completes at once.
            return Task.CompletedTask;
        }
        
        /// <summary>
        /// Two ResolveInfos count as equal when they share a package name; an entry without
        /// ActivityInfo never equals another.
        /// </summary>
        class ResolveInfoComparer : IEqualityComparer<ResolveInfo>
        {
            public bool Equals(ResolveInfo x, ResolveInfo y)
            {
                if ((x?.ActivityInfo == null) || (y.ActivityInfo == null))
                {
                    return false;
                }

                return x.ActivityInfo.PackageName.Equals(y.ActivityInfo.PackageName);
            }

            public int GetHashCode(ResolveInfo obj)
            {
                // Hashes the package name when it is present, so entries that compare equal land
                // in the same bucket.
                return obj?.ActivityInfo?.PackageName.GetHashCode() ?? obj.GetHashCode();
            }
        }
    }

}
