using System.Threading.Tasks;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Models;

namespace Dralevik.Mobile.ViewModels.TormeTor
{
    /// <summary>
    /// Order review opened from the in-app browser's checkout, after the item details page. It
    /// checks the in-app biometric setting, and a placed order returns to the browser.
    /// </summary>
    public class InappReviewOrderViewModel : ReviewOrderViewModel
    {
        protected override PlatformType BiometricPlatform => PlatformType.InApp;

        public InappReviewOrderViewModel(TagDataModel tagDataModel) : base(tagDataModel)
        {
        }

        /// <summary>
        /// Pops this page and the item details page beneath it.
        /// </summary>
        protected override async Task CloseCheckoutAsync()
        {
            await NavigationService.PopAsync(false);
            await NavigationService.PopAsync();
        }
    }
}
