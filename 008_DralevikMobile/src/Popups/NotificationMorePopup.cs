/*
 * Bottom-anchored notification menu popup whose result starts as PopupResult.None, with extra
 * bottom padding on some devices.
 */
using Dralevik.Mobile.Attributes;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Interfaces.Services;
using Dralevik.Mobile.Popups.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using DependencyService = Dralevik.Mobile.Services.DependencyService;

namespace Dralevik.Mobile.Popups
{
    [ScreenName("notification_menu")]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NotificationMorePopup : BasePopup<PopupResult>
    {
        /// <summary>
        /// Resolved from the container on every access rather than stored.
        /// </summary>
        private IDeviceInfoService DeviceInfoService => DependencyService.Container.Resolve<IDeviceInfoService>();

        public NotificationMorePopup() : base(PopupResult.None, new BottomPopupStrategy(0, 0), 10)
        {
            this.InitializeComponent();

            // Bottom padding is 40 when IsXFamily() returns true, otherwise 10; other sides stay
            // 0.
            this.Container.Padding = new Thickness(0, 0, 0, this.DeviceInfoService.IsXFamily() ? 40 : 10);
        }
    }
}
