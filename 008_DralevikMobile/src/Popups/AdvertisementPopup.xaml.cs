/*
 * Shows an advertisement popup whose image height is set from the device's screen width when the
 * popup is built.
 */
using Dralevik.Mobile.Attributes;
using Dralevik.Mobile.Controls;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Interfaces.Services;
using Dralevik.Mobile.Popups.Base;
using Dralevik.Mobile.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dralevik.Mobile.Popups
{
    [ScreenName("advertisement")]
	public partial class AdvertisementPopup : BasePopup<PopupResult>
    {
		public AdvertisementPopup() : base(PopupResult.None, null, 10)
        {
            // Must run first, because AdImage only exists after the XAML loads.
            InitializeComponent();

            var size = Services.DependencyService.Container.Resolve<IDeviceInfoService>().GetScreenSize();

            // Half the screen width less 20, so a width of 400 gives 190.
            AdImage.HeightRequest = (size.Width - 20) * 0.5;
		}
    }
}
