/*
 * Bottom-tab button drawn as a rounded pill holding an icon and a one-line title, positioned by
 * absolute layout inside the button. InitButton builds the pill and ends by applying the
 * unselected look. UpdateIsSelectedState then switches background colour, icon image and title
 * style together between two looks taken from resources. ChangeTitleVisibility is emptied, and the
 * navigation-bar setup hides the title.
 */
namespace Dralevik.Mobile.Controls
{
    using Helpers;
    using Views;

    using Xamarin.Forms;

    public class WalletButton : BottomTabButton
    {
        #region Private fields

        /// <summary>
        /// Instance field initializers run before any base constructor, so these resources are
        /// resolved even if InitButton is reached during base construction.
        /// </summary>
        private readonly Color SELECTED_STATE_COLOR = ResourcesHelper.GetResource<Color>("KarmaMainBlueColor");
        private readonly Color UNSELECTED_STATE_COLOR = ResourcesHelper.GetResource<Color>("KarmaLightBlueColor");
        private readonly Style ACTIVE_STATE_LABEL_STYLE = ResourcesHelper.GetResource<Style>("SemiBoldWhiteTextLabelStyle");
        private readonly Style INACTIVE_STATE_LABEL_STYLE = ResourcesHelper.GetResource<Style>("SemiBoldMainBlueTextColorLabelStyle");

        private PancakeView _pancakeView;

        #endregion

        #region Overridden methods
        
        protected override void InitButton()
        {
            _pancakeView = new PancakeView
            {
                HeightRequest = 24,
                CornerRadius = 12,
                Padding = new Thickness(5, 0),
                Margin = new Thickness(0),
                HasShadow = false,
                VerticalOptions = LayoutOptions.Center
            };

            StackLayout stackLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = 4
            };

            Icon = new Image
            {
                HeightRequest = 17,
                WidthRequest = 17,
                VerticalOptions = LayoutOptions.Center
            };

            stackLayout.Children.Add(Icon);

            TitleLabel = new Label
            {
                FontSize = Dralevik.Mobile.Extensions.DeviceExtensions.OnPlatform<double>(10, 9),
                MaxLines = 1,
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Center,
                VerticalTextAlignment = TextAlignment.Center
            };

            stackLayout.Children.Add(TitleLabel);
            _pancakeView.Content = stackLayout;

            Children.Add(_pancakeView);
            // PositionProportional covers X and Y, so both are fractions, while width 65 and the
            // auto height stay absolute. In a 100-wide parent the left edge sits at (100 - 65) ×
            // 0.4 = 14. Y is 0.5 (centred) when there is no bottom safe area and 0.3 otherwise.
            AbsoluteLayout.SetLayoutBounds(_pancakeView, new Rectangle(0.4, SafeArea.Bottom == 0 ? 0.5 : 0.3, 65, AbsoluteLayout.AutoSize));
            AbsoluteLayout.SetLayoutFlags(_pancakeView, AbsoluteLayoutFlags.XProportional | AbsoluteLayoutFlags.PositionProportional);

            // Runs last, after _pancakeView, Icon and TitleLabel exist, because the update writes
            // to all three.
            UpdateIsSelectedState(false);
        }

        /// <summary>
        /// Empty and with no base call, so the base implementation never runs for this button.
        /// </summary>
        protected override void ChangeTitleVisibility()
        {
        }

        protected override void UpdateIsSelectedState(bool newValue)
        {
            // Base handling runs first, then the pill-specific colour, icon and label style are
            // applied on top.
            base.UpdateIsSelectedState(newValue);

            _pancakeView.BackgroundColor = newValue ? SELECTED_STATE_COLOR : UNSELECTED_STATE_COLOR;

            // The strings convert implicitly to file-based image sources.
            Icon.Source = newValue ? "karma_wallet_active" : "karma_wallet_inactive";
            TitleLabel.Style = newValue ? ACTIVE_STATE_LABEL_STYLE : INACTIVE_STATE_LABEL_STYLE;
        }

        public override void SetupForNavigationBar()
        {
            // Replaces the base setup without calling it; only the title is hidden.
            IsTitleVisible = false;
        }

        #endregion
    }
}
