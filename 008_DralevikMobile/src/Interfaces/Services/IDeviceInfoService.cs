/*
 * Declares device and app queries: platform, model, OS, app version and build, device id, screen
 * size, safe area, and cache and app-data directories. It also declares a height delta, two
 * boolean checks and status-bar coloring.
 */
using Xamarin.Forms;

namespace Dralevik.Mobile.Interfaces.Services
{
    public interface IDeviceInfoService
    {
        string GetPlatformName();

        string GetDeviceModel();

        string GetOSVersion();

        string GetApplicationVersion();

        string GetApplicationBuildNumber();

        string GetDeviceId();

        Size GetScreenSize();

        Thickness GetSafeArea();

        string GetPlatformCacheDirectory();

        string GetPlatformAppDataDirectory();

        float GetScreenHeightDelta();

        bool IsXFamily();

        void SetStatusBarColor(Color statusBarColor, bool isDarkModeStatusBar);

        bool IsExtension();
    }
}
