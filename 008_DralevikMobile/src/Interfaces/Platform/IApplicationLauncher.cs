/*
 * Declares asynchronous launchers for another app by package id, with a fallback URL and optional
 * deep-link path, and for the current app, settings, URLs and video files.
 */
using System.Threading.Tasks;

namespace Dralevik.Mobile.Interfaces.Platform
{
    public interface IApplicationLauncher
    {
        Task OpenAppAsync(string packageId, string fallbackUrl, string deepLinkPath = null);

        Task OpenCurrentAppAsync();

        Task OpenApplicationSettingsAsync();

        Task OpenUrlAsync(string url, bool useDefaultBrowser);

        Task OpenVideoFileAsync(string fileName);

        Task CloseCurrentVideoPlayer();
    }
}
