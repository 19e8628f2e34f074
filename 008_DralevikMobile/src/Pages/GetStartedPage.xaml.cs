/*
 * Builds the get-started screen: it loads the signup animation, sizes the button and its loading
 * animation from the screen width, then passes MainLayout to ShowLaunchAnimationIfNeeded.
 */
using Dralevik.Mobile.Attributes;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Helpers;
using Xamarin.Forms;

namespace Dralevik.Mobile.Pages
{
    [ScreenName("get_started")]
    public partial class GetStartedPage : BaseStartPage
    {
        public GetStartedPage() : base(SaveAreaType.None)
        {
            // Must run first, because it creates MainAnimation, GetStartedButton,
            // ButtonLoadingAnimation and MainLayout, which the following lines use.
            InitializeComponent();

            MainAnimation.Animation = AnimationSourceProvider.SignupAnimationSource;

            Size screenSize = DeviceInfoService.GetScreenSize();

            double screenWidth = screenSize.Width;

            // Both widths use the same value, so the loading animation matches the button's width;
            // for example, a screen 400 wide gives 320.
            GetStartedButton.WidthRequest = screenWidth - 80;
            ButtonLoadingAnimation.WidthRequest = screenWidth - 80;
            
            ButtonLoadingAnimation.Animation = "loading_button_background_animation.json";

            ShowLaunchAnimationIfNeeded(MainLayout);
        }
    }
}
