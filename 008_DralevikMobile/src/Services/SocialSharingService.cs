/*
 * Opens the platform share sheet with a title, text and link. On an iPad, it first anchors the
 * sheet's popover to the active bottom tab of the main page; elsewhere, the platform's default
 * placement is kept.
 */
using System.Drawing;
using System.Threading.Tasks;
using Dralevik.Mobile.Controls;
using Dralevik.Mobile.Interfaces.Services;
using Xamarin.Essentials;

namespace Dralevik.Mobile.Services
{
    public class SocialSharingService : ISocialSharingService
    {
        public async Task ShareAsync(string title, string message, string url)
        {
            ShareTextRequest request = new ShareTextRequest();
            request.Title = title;
            request.Text = message;
            request.Uri = url;

            if (Xamarin.Essentials.DeviceInfo.Platform == DevicePlatform.iOS
                && Xamarin.Essentials.DeviceInfo.Idiom == DeviceIdiom.Tablet)
            {
                var navigationService = DependencyService.Container.Resolve<INavigationService>();
                if (navigationService.CurrentPage is DralevikMainPage dralevikMainPage
                    && dralevikMainPage.ActiveTabButton is BottomTabButton bottomTabButton)
                {
                    // This is a zero-size anchor offset from the tab's origin. The int casts
                    // truncate, so a tab at X 100.7, Y 600 gives an anchor at 170, 640.
                    request.PresentationSourceBounds = new Rectangle(
                        (int) bottomTabButton.X + 70,
                        (int) bottomTabButton.Y + 40,
                        0,
                        0);
                }
            }

            await Share.RequestAsync(request);
        }
    }
}
