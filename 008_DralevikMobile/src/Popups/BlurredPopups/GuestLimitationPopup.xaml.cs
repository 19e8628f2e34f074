/*
 * Builds, entirely in code, a blurred popup that asks a guest user to sign up or sign in. The
 * constructor creates a vertical stack holding a title, a guest-account note, a sign-up button and
 * a sign-in link, binds the button and link to view-model commands, and adds the stack to the
 * strategy's content. Once a GuestLimitationViewModel is bound, its Type selects one of two
 * preview sections, wallet or notifications. The preview is three fixed sample rows, and the last
 * row is partly covered by a gradient. Because the rows are inserted at fixed indexes, they rely
 * on the constructor's four-child order.
 */
using Dralevik.Mobile.Attributes;
using Dralevik.Mobile.Controls;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Helpers;
using Dralevik.Mobile.Popups.Base;
using Dralevik.Mobile.Resources;
using Dralevik.Mobile.ViewModels.Limitations;
using Dralevik.Mobile.Views;
using Xamarin.Forms;

namespace Dralevik.Mobile.Popups.BlurredPopups
{
    [ScreenName("limitation_popup")]
    public class GuestLimitationPopup : BasePopup<PopupResult>
    {
        private Label _titleLabel;
        private StackLayout _mainStack;

        private GuestLimitationViewModel ViewModel =>
            BindingContext as GuestLimitationViewModel;

        /// <summary>
        /// PopupResult.None is what ShowAsync returns when the strategy closes the popup itself.
        /// The blurred strategy is passed in, so the base class's default corner radius does not
        /// apply.
        /// </summary>
        public GuestLimitationPopup()
            : base(PopupResult.None, new BlurredPopupStrategy())
        {
            // Children are added in the order title, note, button, sign-in link, which puts the
            // note at index 1 before any preview rows are inserted.
            _mainStack = new StackLayout
            {
                Spacing = 0,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.Fill
            };

            _titleLabel = new Label
            {
                FontSize = 24,
                HorizontalOptions = LayoutOptions.Fill,
                HorizontalTextAlignment = TextAlignment.Center,
                Margin = new Thickness(40),
                Style = ResourcesHelper.GetResource<Style>("ExtraBoldPrimaryTextColorLabelStyle")
            };

            var noteFrame = new Frame
            {
                Margin = new Thickness(40, 0, 40 ,10),
                Padding = new Thickness(0),
                HeightRequest = 40,
                HasShadow = false,
                BackgroundColor = ResourcesHelper.GetResource<Color>("KarmaLightBlueColorHalfOpacity"),
                Content = new Label
                {
                    Text = AppResources.YouAreUsingGuestAccount,
                    Style = ResourcesHelper.GetResource<Style>("LightSecondaryTextColorLabelStyle"),
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.Center,
                    HorizontalTextAlignment = TextAlignment.Center,
                    FontSize = 14
                }
            };

            // The sign-in text is a label with a tap recognizer rather than a button, so the tap
            // command is bound on the recognizer.
            var signInTouchRecognizer = new TapGestureRecognizer();
            var signInLabel = new Label
            {
                GestureRecognizers = { signInTouchRecognizer },
                FormattedText = new FormattedString(),
                HorizontalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Center
            };

            // Two spans of one FormattedString let the prompt and the link text have different
            // styles inside a single centred label.
            signInLabel.FormattedText.Spans.Add(new Span
            {
                Text = AppResources.AlreadyAMember,
                FontSize = 14,
                Style = ResourcesHelper.GetResource<Style>("LightSecondaryTextColorSpanStyle")
            });
            signInLabel.FormattedText.Spans.Add(new Span
            {
                Text = AppResources.LoginWithEmailText,
                FontSize = 14,
                Style = ResourcesHelper.GetResource<Style>("SemiBoldMainBlueColorSpanStyle")
            });

            // The button's label text is filled by binding, below, not set here.
            var signUpButton = new KarmaCustomButton
            {
                BackgroundColor = ResourcesHelper.GetResource<Color>("KarmaMainBlueColor"),
                HeightRequest = 45,
                Margin = new Thickness(40, 0, 40, 10),
                ShadowColor = ResourcesHelper.GetResource<Color>("KarmaMainBlueColor"),
                ShadowPower = 2,
                Content = new Label
                {
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center,
                    FontSize = 14,
                    Style = ResourcesHelper.GetResource<Style>("SemiBoldSecondaryTextColorLabelStyle"),
                    TextColor = Color.White
                }
            };

            _mainStack.Children.Add(_titleLabel);
            _mainStack.Children.Add(noteFrame);
            _mainStack.Children.Add(signUpButton);
            _mainStack.Children.Add(signInLabel);

            ((Label)signUpButton.Content).SetBinding(Label.TextProperty, nameof(ViewModel.SignUpButtonText));
            signUpButton.SetBinding(KarmaCustomButton.CommandProperty, nameof(ViewModel.OpenSignUpPageCommand));

            signInTouchRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, nameof(ViewModel.OpenSignInPageCommand));

            // The content goes through the strategy's list, not into this Grid's own Children, so
            // the strategy decides where it sits.
            ContentLayout.Add(_mainStack);
        }

        protected override void OnBindingContextChanged()
        {
            // The base call runs first, so CloseAction and the page name are in place before the
            // type-specific rows are built.
            base.OnBindingContextChanged();

            if (ViewModel == null)
            {
                return;
            }

            // Any Type other than Notification gets the wallet layout.
            if (ViewModel.Type == GuestLimitationViewType.Notification)
            {
                InitializeNotificationUI();
            }
            else
            {
                InitializeWalletUI();
            }
        }

        #region UIRendering

        private void InitializeWalletUI()
        {
            _titleLabel.Text = AppResources.AccessKarmaCash;

            // Starting from [title, note, button, link], the inserts at 1 and 2 and then the grid
            // at 3 give [title, row, row, faded row, note, button, link]. The preview therefore
            // sits between the title and the note.
            _mainStack.Children.Insert(1, GetTransactionItem("02", "JUN", "16"));
            _mainStack.Children.Insert(2, GetTransactionItem("10", "JUL", "55"));

            // The third row has no shadow because it sits under the gradient overlay.
            var lastItem = GetTransactionItem("15", "JUL", "3", false);

            // The colour stops climb in alpha from transparent white to opaque white top to
            // bottom, so the last row fades out. The 70-unit side margin is wider than the row's
            // 55, which keeps the fade inside the card's edges.
            var gradientView = new GradientView
            {
                Colors = new[] { Color.FromHex("#00FFFFFF"), Color.FromHex("#CFFFFFFF"), Color.FromHex("#FFFFFFFF") },
                Direction = GradientDirection.VerticalStartToEnd,
                Margin = new Thickness(70, 15)
            };

            // Both children go into the same cell of a single-cell grid, so the gradient is drawn
            // on top of the row.
            var grid = new Grid
            {
                Children = { lastItem, gradientView },
                Margin = new Thickness(0),
                Padding = new Thickness(0)
            };

            _mainStack.Children.Insert(3, grid);
        }

        /// <summary>
        /// Follows the same insert order and overlay as the wallet layout, using tagged
        /// notification rows instead.
        /// </summary>
        private void InitializeNotificationUI()
        {
            _titleLabel.Text = AppResources.NotificationLimitationGetUpdates;

            _mainStack.Children.Insert(1, GetNotificationItem(AppResources.OnSaleOrCouponLimitationText, TagLabelType.OnSale));
            _mainStack.Children.Insert(2, GetNotificationItem(AppResources.BackInStockLimitationText, TagLabelType.BackInStock));

            // The faded third row reuses the on-sale text with a coupon tag.
            var lastItem = GetNotificationItem(AppResources.OnSaleOrCouponLimitationText, TagLabelType.Coupon, false);

            var gradientView = new GradientView
            {
                Colors = new[] { Color.FromHex("#00FFFFFF"), Color.FromHex("#CFFFFFFF"), Color.FromHex("#FFFFFFFF") },
                Direction = GradientDirection.VerticalStartToEnd,
                Margin = new Thickness(70, 15)
            };

            var grid = new Grid
            {
                Children = { lastItem, gradientView },
                Margin = new Thickness(0),
                Padding = new Thickness(0)
            };

            _mainStack.Children.Insert(3, grid);
        }

        /// <summary>
        /// Builds one white rounded card, 60 high, laid out as date, amount and cashback label in
        /// columns of 2:3:3 star widths. For example, on a 220-unit inner width the columns get 55,
        /// 82.5 and 82.5.
        /// </summary>
        private PancakeView GetTransactionItem(
            string day,
            string month,
            string value,
            bool hasShadow = true)
        {
            PancakeView mainContent = new PancakeView
            {
                Padding = new Thickness(0),
                Margin = new Thickness(55, 5),
                BackgroundColor = Color.White,
                HasShadow = hasShadow,
                PointShadowOffset = new Point(0, 6),
                ShadowColor = Color.Black,
                ShadowCornerRadius = 10,
                ShadowOpacity = 0.07f,
                HeightRequest = 60,
                CornerRadius = 10
            };

            Grid innerGrid = new Grid
            {
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(3, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(3, GridUnitType.Star) }
                },
                Margin = new Thickness(20, 0),
                Padding = new Thickness(0)
            };

            // The day is shown above the month abbreviation, both centred.
            var firstColumn = new StackLayout
            {
                Children =
                {
                    new Label
                    {
                        Text = day,
                        FontSize = 14,
                        HorizontalOptions = LayoutOptions.Center,
                        HorizontalTextAlignment = TextAlignment.Center,
                        Style = ResourcesHelper.GetResource<Style>("SemiBoldPrimaryTextColorLabelStyle")
                    },
                    new Label
                    {
                        Text = month,
                        FontSize = 10,
                        HorizontalOptions = LayoutOptions.Fill,
                        HorizontalTextAlignment = TextAlignment.Center,
                        Style = ResourcesHelper.GetResource<Style>("RegularPrimaryTextColorLabelStyle")
                    }
                },
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };

            // This wraps the date stack with a 1-unit separator on its right, so the whole thing
            // is placed in column 0.
            var secondColumn = new StackLayout
            {
                Children =
                {
                    firstColumn,
                    new BoxView
                    {
                        BackgroundColor = ResourcesHelper.GetResource<Color>("KarmaSeparatorColor"),
                        WidthRequest = 1,
                        HorizontalOptions = LayoutOptions.End,
                        VerticalOptions = LayoutOptions.Fill
                    }
                },
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Orientation = StackOrientation.Horizontal,
                Spacing = 20
            };

            var thirdColumn = new Label
            {
                Text = $"${value}",
                FontSize = 16,
                HorizontalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalOptions = LayoutOptions.Center,
                Style = ResourcesHelper.GetResource<Style>("SemiBoldMainBlueTextColorLabelStyle")
            };

            var forthColumn = new Label
            {
                Text = AppResources.Cashback,
                FontSize = 14,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalOptions = LayoutOptions.Center,
                Style = ResourcesHelper.GetResource<Style>("LightSecondaryTextColorLabelStyle")
            };

            // Each child must be added to the grid before or alongside SetColumn; a child left
            // without a column stays in column 0.
            innerGrid.Children.Add(secondColumn);
            Grid.SetColumn(secondColumn, 0);

            innerGrid.Children.Add(thirdColumn);
            Grid.SetColumn(thirdColumn, 1);

            innerGrid.Children.Add(forthColumn);
            Grid.SetColumn(forthColumn, 2);

            mainContent.Content = innerGrid;

            return mainContent;
        }

        /// <summary>
        /// Builds a card the same size and shadow as a transaction row, holding a sale tag of the
        /// given type above a small text line.
        /// </summary>
        private PancakeView GetNotificationItem(
            string text,
            TagLabelType type,
            bool hasShadow = true)
        {
            PancakeView mainContent = new PancakeView
            {
                Padding = new Thickness(0),
                Margin = new Thickness(55, 5),
                BackgroundColor = Color.White,
                HasShadow = hasShadow,
                PointShadowOffset = new Point(0, 6),
                ShadowColor = Color.Black,
                ShadowCornerRadius = 10,
                ShadowOpacity = 0.07f,
                HeightRequest = 60,
                CornerRadius = 10
            };

            var tag = new TagSaleLabelView
            {
                TagType = type,
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.Fill
            };

            var label = new Label
            {
                Text = text,
                FontSize = 12,
                Style = ResourcesHelper.GetResource<Style>("LightSecondaryTextColorLabelStyle")
            };

            // The stack has top and left margins but no right or bottom margin, so the content
            // hugs the top-left of the 60-unit card.
            StackLayout stack = new StackLayout
            {
                Children =
                {
                    tag,
                    label
                },
                Spacing = 4,
                Margin = new Thickness(15, 10, 0, 0)
            };

            mainContent.Content = stack;

            return mainContent;
        }

        #endregion
    }
}
