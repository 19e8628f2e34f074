/*
 * Shows a popup placed by a bottom strategy that yields a PopupResult, and each time it appears it
 * lifts the save button clear of the device's bottom safe area.
 */
using Dralevik.Mobile.Attributes;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Popups.Base;
using Dralevik.Mobile.Services;
using Xamarin.Forms.Xaml;

namespace Dralevik.Mobile.Popups
{
    [ScreenName("edit_properties")]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TagPropertiesBottomSheet : BasePopup<PopupResult>
    {
        public TagPropertiesBottomSheet() : base(PopupResult.None, new BottomPopupStrategy(0, 0), 10) =>
            InitializeComponent();

        protected override void OnAppearing()
        {
            base.OnAppearing();

            var safeArea = DependencyService.Container.Resolve<Interfaces.Services.IDeviceInfoService>().GetSafeArea();

            // The bottom margin is 20 plus the safe-area inset, so an inset of 34 gives 54 and an
            // inset of 0 gives 20.
            SaveButton.Margin = new Xamarin.Forms.Thickness(0, 0, 0, 20 + safeArea.Bottom);
        }
    }
}
