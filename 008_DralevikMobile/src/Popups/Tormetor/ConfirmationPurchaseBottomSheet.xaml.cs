/*
 * Presents an order confirmation bottom popup whose result starts as None, and pads its content to
 * clear the device's bottom safe area.
 */
using Dralevik.Mobile.Attributes;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Interfaces.Services;
using Dralevik.Mobile.Popups.Base;
using Dralevik.Mobile.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dralevik.Mobile.Popups.Tormetor
{
    [ScreenName("order_confirmation")]
    public partial class ConfirmationPurchaseBottomSheet : BasePopup<PopupResult>
    {
        public ConfirmationPurchaseBottomSheet()
            : base(PopupResult.None, new BottomPopupStrategy(0, 0), 10)
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // The full name selects the app's container over Xamarin.Forms' DependencyService.
            var deviceInfo = Dralevik.Mobile.Services.DependencyService.Container.Resolve<IDeviceInfoService>();
            var safeArea = deviceInfo.GetSafeArea();
            // Bottom padding is 30 plus the inset, so a 34-unit inset gives 64.
            ConfirmationView.Padding = new Thickness(0, 30, 0, 30 + safeArea.Bottom);
        }
    }
}
