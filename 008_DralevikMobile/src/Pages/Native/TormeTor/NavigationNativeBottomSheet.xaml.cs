/*
 * Hosts a navigation view inside a native bottom sheet, with a white content background. The
 * constructor loads styles, builds the XAML and gives the navigation view callbacks for closing
 * the sheet, showing the back button and switching screen mode, so that view drives the sheet.
 * Orientation and screen-mode changes recompute the main view's padding and the background's
 * corner radius, adding side padding only on X-family devices.
 */
using System.Threading.Tasks;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Helpers;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.Interfaces.Native;

using DependencyService = Dralevik.Mobile.Services.DependencyService;

namespace Dralevik.Mobile.Pages.Native.TormeTor
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NavigationNativeBottomSheet : NativeBottomSheet
    {
        public IExtensionNavigationService NavigationService => NavigationView;

        public NavigationNativeBottomSheet(TaskCompletionSource<PopupResult> taskCompletionSource) : base(taskCompletionSource, 0.9)
        {
            // Resources are set before InitializeComponent so that style lookups made while the
            // XAML is built can find these entries.
            Resources = ShareExtensionStylesHelper.Instance.GetAll();
            InitializeComponent();
            SetContentBackgroundColor(Color.White);

            NavigationView.CloseAction = CloseWithAnimation;
            NavigationView.SetBackButtonVisibilityAction = SetBackButtonVisibility;
            NavigationView.SetScreenModeAction = SetScreenMode;
        }

        void SetBackButtonVisibility(bool hasBackButton) => BackButton.IsVisible = hasBackButton;

        protected override void SetUIByOrientationMode(OrientationMode orientation)
        {
            base.SetUIByOrientationMode(orientation);

            DeviceExtensions.OnDevice(() =>
            {
                bool isXFamily = DependencyService.Container.Resolve<IExtensionDeviceService>().IsXFamily();
                // On an X-family device in landscape the padding is 20 left and right and 0 top
                // and bottom; in every other case it is 0.
                MainView.Padding = new Thickness(isXFamily && orientation == OrientationMode.Landscape ? 20 : 0, 0);
                BackgroundView.CornerRadius = orientation == OrientationMode.Landscape ? 0 : new CornerRadius(20, 20, 0, 0);
            });

            // The navigation view is told the new orientation after the sheet's own layout has
            // been updated.
            NavigationView.ChangeOrientation(orientation);
        }

        protected override void SetScreenMode(PopupScreenMode mode)
        {
            base.SetScreenMode(mode);

            bool isXFamily = DependencyService.Container.Resolve<IExtensionDeviceService>().IsXFamily();

            switch (mode)
            {
                case PopupScreenMode.Default:
                    MainView.Padding = new Thickness(isXFamily && Orientation == OrientationMode.Landscape ? 20 : 0, 0);
                    BackgroundView.CornerRadius = Orientation == OrientationMode.Landscape ? 0 : new CornerRadius(20, 20, 0, 0);
                    break;
                case PopupScreenMode.Full:
                    // In full mode, X-family portrait gets Thickness(0, 30, 0, 0), X-family
                    // landscape gets (20, 0, 20, 0), and other devices get no padding.
                    MainView.Padding = new Thickness(Orientation == OrientationMode.Landscape && isXFamily ? 20 : 0, Orientation == OrientationMode.Portrait && isXFamily ? 30 : 0, Orientation == OrientationMode.Landscape && isXFamily ? 20 : 0, 0);
                    BackgroundView.CornerRadius = 0;
                    break;
            }
        }
    }
}
