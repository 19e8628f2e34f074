/*
 * Builds the popup's layout, then on the main thread sizes the image as a square scaled to the
 * screen height.
 */
using Dralevik.Mobile.Attributes;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Interfaces.Services;
using Dralevik.Mobile.Popups.Base;
using Dralevik.Mobile.Services;

namespace Dralevik.Mobile.Popups
{
    [ScreenName("get_started")]
    public partial class GetStartedPopup : BasePopup<PopupResult>
    {
        public GetStartedPopup() : base(PopupResult.None)
        {
            InitializeComponent();

            // Queued after InitializeComponent, so GetStartedImage exists when this runs.
            DeviceExtensions.InvokeOnMainThreadAsync(() =>
            {
                var size = DependencyService.Container.Resolve<IDeviceInfoService>().GetScreenSize();

                // Both sides use the height, so an 800-high screen gives a 240 by 240 image.
                GetStartedImage.WidthRequest = size.Height * 0.3;
                GetStartedImage.HeightRequest = size.Height * 0.3;
            });
        }
    }
}
