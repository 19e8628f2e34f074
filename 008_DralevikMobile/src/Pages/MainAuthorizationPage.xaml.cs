/*
 * Builds the start page for social sign-up. It creates a looping Lottie animation and a headline
 * label, both sized or worded by the device's screen height. It then puts them into the MainLayout
 * grid in one of two arrangements chosen by DeviceExtensions.OnDevice. The constructor ends by
 * calling ShowLaunchAnimationIfNeeded on that grid.
 */
using Dralevik.Mobile.Attributes;
using Dralevik.Mobile.Controls;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Helpers;
using Dralevik.Mobile.Resources;
using Lottie.Forms;
using Dralevik.Mobile.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dralevik.Mobile.Pages
{
    [ScreenName("social_sign_up")]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainAuthorizationPage : BaseStartPage
    {
        /// <summary>
        /// These screen-height thresholds are compared with DeviceInfoService.GetScreenSize(). A
        /// height of 600 or less picks the shorter headline, and a height above 700 widens the
        /// animation.
        /// </summary>
        private const int MINIMAL_FULLSCREEN_DESIGN_HEIGHT = 600;
        private const int INCREASED_DESIGN_HEIGHT = 700;
        public override bool TrackLockScreenState => true;

        public MainAuthorizationPage() : base(SaveAreaType.AllSides)
        {
            InitializeComponent();

            var screenSize = DeviceInfoService.GetScreenSize();

            var mainAnimation = new AnimationView
            {
                WidthRequest = 100,
                HeightRequest = 100,
                Margin = new Thickness(0, 50, 0, 0),
                HorizontalOptions = LayoutOptions.Center,
                Animation = AnimationSourceProvider.SignupAnimationSource,
                RepeatMode = RepeatMode.Reverse
            };
            // This replaces the width of 100 set above while the height stays 100. For example, a
            // height of 800 gives a 140×100 view, and a height of exactly 700 keeps 100×100.
            mainAnimation.WidthRequest = screenSize.Height > INCREASED_DESIGN_HEIGHT ? 140 : 100;

            // Height 600 gets SocialSignUpShortJoinUsText, while height 601 gets the full
            // SocialSignUpJoinUsText.
            var joinUsLabel = new Label
            {
                VerticalOptions = LayoutOptions.Start,
                Text = screenSize.Height <= MINIMAL_FULLSCREEN_DESIGN_HEIGHT
                        ? AppResources.SocialSignUpShortJoinUsText
                        : AppResources.SocialSignUpJoinUsText,
                HorizontalTextAlignment = TextAlignment.Center,
                FontSize = 20,
                Style = ResourcesHelper.GetResource<Style>("ExtraBoldPrimaryTextColorLabelStyle"),
                Margin = DeviceExtensions.OnPlatform(new Thickness(40, 20), new Thickness(40, 5, 40, 0))
            };

            DeviceExtensions.OnDevice(
                () =>
                {
                    // In this arrangement both views go straight into the grid. The animation
                    // fills row 0 across three columns, and the label sits in row 1, middle column
                    // only.
                    MainLayout.Children.Add(mainAnimation);
                    MainLayout.Children.Add(joinUsLabel);

                    Grid.SetRow(mainAnimation, 0);
                    Grid.SetColumnSpan(mainAnimation, 3);
                    Grid.SetRow(joinUsLabel, 1);
                    Grid.SetColumn(joinUsLabel, 1);
                },
                () =>
                {
                    // In this arrangement both views are wrapped in one vertically centred stack,
                    // which spans rows 0–1 and all three columns.
                    var containerLayout = new StackLayout
                    {
                        VerticalOptions = LayoutOptions.Center,
                        Orientation = StackOrientation.Vertical,
                        Margin = new Thickness(50, 0),
                        Children =
                        {
                            mainAnimation,
                            joinUsLabel
                        }
                    };

                    MainLayout.Children.Add(containerLayout);

                    Grid.SetRow(containerLayout, 0);
                    Grid.SetRowSpan(containerLayout, 2);
                    Grid.SetColumnSpan(containerLayout, 3);
                });

            // This runs last, after MainLayout already holds the added views.
            ShowLaunchAnimationIfNeeded(MainLayout);
        }
    }
}
