/*
 * Bottom-sheet popup for a loading error whose constructor builds the XAML view, then sizes the
 * error view's bottom padding row from device checks.
 */
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Interfaces.Services;
using Dralevik.Mobile.Popups.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dralevik.Mobile.Popups.Tormetor
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SnrtLoadingErrorBottomSheet : BasePopup<PopupResult>
    {
        /// <summary>
        /// Resolved from the container on every access, not cached.
        /// </summary>
        protected IDeviceInfoService DeviceService => Services.DependencyService.Container.Resolve<IDeviceInfoService>();

        public SnrtLoadingErrorBottomSheet() : base(PopupResult.None, new BottomPopupStrategy(0.8), 10)
        {
            InitializeComponent();
            // Must run after InitializeComponent, which creates ErrorView. X-family devices get
            // 50; others get 20 passed through OnPlatform(30), and either value then goes through
            // OnDevice(20).
            ErrorView.BottomPaddingRow.Height = (DeviceService.IsXFamily() ? 50 : 20.OnPlatform(30)).OnDevice(20);
        }
    }
}
