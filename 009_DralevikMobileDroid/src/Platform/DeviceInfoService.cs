/*
 * Answers device and app queries for shared code from Android APIs: platform name, model, OS and
 * app versions, device id, screen size, system-bar insets and app directories. It also colours the
 * status bar of the current MainActivity window. Every call reads fresh values, because the
 * context and package info are properties that are evaluated on each access. Safe area and
 * X-family queries have fixed answers on this platform.
 */
using Android.Content;
using Android.Graphics;
using Android.Provider;
using Android.Runtime;
using Android.Views;
using AndroidX.AppCompat.App;
using Dralevik.Mobile.Droid.Listeners;
using Dralevik.Mobile.Interfaces.Services;
using Dralevik.Mobile.Services;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using AndroidAppCompat = AndroidX.AppCompat;
using AndroidViews = Android.Views;

namespace Dralevik.Mobile.Droid.Platform
{
    public class DeviceInfoService : IDeviceInfoService
    {
        private Context _context => Android.App.Application.Context;

        /// <summary>
        /// Queries the package manager on every access with no extra flags, which is enough for the
        /// version name and codes.
        /// </summary>
        private Android.Content.PM.PackageInfo _packageInfo => _context.PackageManager.GetPackageInfo(_context.PackageName, 0);

        public string GetPlatformName()
        {
            // Any manufacturer name containing "amazon", in any case, yields "android_amazon";
            // every other device yields "android".
            return !Android.OS.Build.Manufacturer.ToLower().Contains("amazon") ? "android" : "android_amazon";
        }

        public string GetDeviceModel()
        {
            return Android.OS.Build.Model;
        }

        public string GetOSVersion()
        {
            return Android.OS.Build.VERSION.Release;
        }

        public string GetApplicationVersion()
        {
            return _packageInfo.VersionName;
        }

        public string GetApplicationBuildNumber()
        {
            // From API 28 (P) the long version code is read; older versions only have the int
            // VersionCode.
            if (Android.OS.Build.VERSION.SdkInt >= Android.OS.BuildVersionCodes.P)
                return _packageInfo.LongVersionCode.ToString();

            return _packageInfo.VersionCode.ToString();
        }


        public string GetDeviceId()
        {
            // Returns the Settings.Secure ANDROID_ID value for this device.
            return Settings.Secure.GetString(_context.ContentResolver, Android.Provider.Settings.Secure.AndroidId);
        }

        public Size GetScreenSize()
        {
            var metrics = _context.Resources.DisplayMetrics;
            // Converts pixels to density-independent units; for example, 1080 px at density 3.0
            // gives 360.
            float width = metrics.WidthPixels / metrics.Density;
            float height = metrics.HeightPixels / metrics.Density;

            return new Size
            {
                Height = height,
                Width = width
            };
        }

        public Thickness GetSafeArea()
        {
            // Always returns an all-zero Thickness.
            return default(Thickness);
        }

        public string GetPlatformCacheDirectory()
        {
            return _context.CacheDir.AbsolutePath;
        }

        public string GetPlatformAppDataDirectory()
        {
            return _context.FilesDir.AbsolutePath;
        }

        public bool IsXFamily()
        {
            return false;
        }

        /// <summary>
        /// Returns the status-bar top inset minus the navigation-bar bottom inset, converted from
        /// pixels to density-independent units. For example, a top of 72 px and a bottom of 144 px
        /// at density 3 give (72 - 144) / 3 = -24. Both insets stay 0 if the window manager can't
        /// be obtained.
        /// </summary>
        public float GetScreenHeightDelta()
        {
            float topInset = 0;
            float bottomInset = 0;

            var windowManager = ((Android.App.Activity)MainActivity.Instance).GetSystemService(Context.WindowService).JavaCast<IWindowManager>();
            if (windowManager != null)
            {
                // API 30 (R) and later read the insets through WindowMetrics. Older versions use
                // the decor view's stable insets, and fall back to 0 when any link in the chain is
                // null.
                if (Android.OS.Build.VERSION.SdkInt >= Android.OS.BuildVersionCodes.R)
                {
                    var navigationInset = windowManager.CurrentWindowMetrics.WindowInsets.GetInsets(AndroidViews.WindowInsets.Type.NavigationBars());
                    var statusInset = windowManager.CurrentWindowMetrics.WindowInsets.GetInsets(AndroidViews.WindowInsets.Type.StatusBars());
                    topInset = statusInset.Top;
                    bottomInset = navigationInset.Bottom;
                }
                else
                {
                    topInset = ((Android.App.Activity)MainActivity.Instance)?.Window?.DecorView?.RootWindowInsets?.StableInsetTop ?? 0;
                    bottomInset = ((Android.App.Activity)MainActivity.Instance)?.Window?.DecorView?.RootWindowInsets?.StableInsetBottom ?? 0;
                }
            }

            var delta = topInset - bottomInset;

            // Density falls back to 3 when the resources or display metrics are null.
            return delta / (Android.App.Application.Context.Resources?.DisplayMetrics?.Density ?? 3);
        }

        public void SetStatusBarColor(Xamarin.Forms.Color statusBarColor, bool isDarkModeStatusBar)
        {
            var window = MainActivity.Instance?.Window;

            // The status bar colour only takes effect when the window draws system bar backgrounds
            // and the translucent status flag is cleared, so both flags are set first.
            window?.AddFlags(AndroidViews.WindowManagerFlags.DrawsSystemBarBackgrounds);
            window?.ClearFlags(AndroidViews.WindowManagerFlags.TranslucentStatus);

            window?.SetStatusBarColor(statusBarColor.ToAndroid());
            // Assigning SystemUiVisibility replaces every existing flag. True requests the light
            // status bar style, which gives dark icons; false resets the value to Visible.
            if (window != null)
                window.DecorView.SystemUiVisibility = isDarkModeStatusBar ? (AndroidViews.StatusBarVisibility)AndroidViews.SystemUiFlags.LightStatusBar : AndroidViews.StatusBarVisibility.Visible;
        }

        /// <summary>
        /// Reads a static flag kept by the activity lifecycle listener.
        /// </summary>
        public bool IsExtension() => ApplicationLifecycleCallbackListener.CurrentActivityIsExtension;
    }
}
