/*
 * Builds a page whose content is a StoreNotSupportedView, given the URL, preferences, launcher and
 * completion source, with false passed as its fourth argument. On wider layouts it then resizes
 * that view's content and spacing widths.
 */
using Autofac;
using Dralevik.Mobile.Controls;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Interfaces.Platform;
using Dralevik.Mobile.Services;
using System.Net.Http;
using Xamarin.Forms;

namespace Dralevik.Mobile.Pages.Native
{
    public class StoreNotSupportedPopupPage : BaseNativeContentPage
    {
        const int MINIMUM_WIDTH = 370;

        public StoreNotSupportedPopupPage(IApplicationLauncher applicationLauncher, ISharedPreferences sharedPreferences, System.Threading.Tasks.TaskCompletionSource<bool> taskCompletionSource, double width, string url)
        {
            Content = new StoreNotSupportedView(applicationLauncher, sharedPreferences, url, false, taskCompletionSource);
            DeviceExtensions.OnDevice(null, () =>
            {
                // The resize runs only when the width is above 370, so a width of exactly 370
                // keeps the view's own sizing.
                if (width > MINIMUM_WIDTH &&
                    Content is StoreNotSupportedView view)
                {
                    // The content is fixed at 350, and both side spacings get equal star sizing,
                    // so they split whatever width is left.
                    view.ContentWidthProxy.Width = 350d;
                    view.LeftSpacingProxy.Width = view.RightSpacingProxy.Width = GridLength.Star;
                }
            });
        }
    }
}
