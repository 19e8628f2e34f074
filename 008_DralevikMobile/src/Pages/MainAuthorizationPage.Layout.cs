/*
 * Builds the authorization page in code: a grid with zero-width side columns on phones holds a
 * bottom-anchored stack of login, sign-up, consent and guest controls, each bound by path to a
 * command.
 */
using System;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Controls;
using Dralevik.Mobile.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace Dralevik.Mobile.Pages
{
    public partial class MainAuthorizationPage : BaseStartPage
    {
        private Grid MainLayout;
        private Frame SignUpFrameStyle;

        private static T GetResource<T>(string key)
        {
            return (T)Application.Current.Resources[key];
        }

        private static string Translate(string key)
        {
            return (string)((IMarkupExtension)new TranslateExtension { Text = key }).ProvideValue(null);
        }

        private static TapGestureRecognizer CreateTap(string commandPath)
        {
            var tap = new TapGestureRecognizer();
            // The path resolves against the inherited binding context, so the command must exist
            // there.
            tap.SetBinding(TapGestureRecognizer.CommandProperty, commandPath);
            return tap;
        }

        private void InitializeComponent()
        {
            this.Resources = new ResourceDictionary
            {
                { "HorizontalPageOffset", new GridLength(20) }
            };
            this.BackgroundColor = Color.White;

            var mainLayout = new Grid
            {
                Padding = new Thickness(20, 0),
                RowSpacing = 0
            };
            mainLayout.RowDefinitions.Add(new RowDefinition { Height = new OnIdiom<GridLength> { Phone = GridLength.Auto, Tablet = GridLength.Star } });
            mainLayout.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            mainLayout.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            mainLayout.ColumnDefinitions.Add(new ColumnDefinition { Width = new OnIdiom<GridLength> { Phone = new GridLength(0), Tablet = GridLength.Star } });
            mainLayout.ColumnDefinitions.Add(new ColumnDefinition { Width = new OnIdiom<GridLength> { Phone = GridLength.Star, Tablet = new GridLength(3, GridUnitType.Star) } });
            mainLayout.ColumnDefinitions.Add(new ColumnDefinition { Width = new OnIdiom<GridLength> { Phone = new GridLength(0), Tablet = GridLength.Star } });

            var contentLayout = new StackLayout
            {
                Margin = new Thickness(0, 0, 0, 20),
                VerticalOptions = LayoutOptions.EndAndExpand,
                Spacing = 15
            };
            Grid.SetRow(contentLayout, 2);
            Grid.SetColumn(contentLayout, 1);

            var titleLabel = new Label
            {
                Margin = new Thickness(0, 0, 0, 25),
                HorizontalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                FontSize = 24,
                Style = GetResource<Style>("ExtraBoldPrimaryTextColorLabelStyle"),
                Text = Translate("JoinNowGetFree"),
                TextColor = GetResource<Color>("KarmaMainBlueColor")
            };
            contentLayout.Children.Add(titleLabel);

            var socialLayout = new StackLayout { Orientation = StackOrientation.Horizontal };

            var facebookButton = new KarmaCustomButton
            {
                Padding = new Thickness(12),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = GetResource<Color>("FacebookButtonColor")
            };
            facebookButton.SetBinding(KarmaCustomButton.CommandProperty, "SocialLoginCommand");
            facebookButton.SetValue(KarmaCustomButton.CommandParameterProperty, SocialAuthType.Facebook);
            facebookButton.SetValue(KarmaCustomButton.ImageProperty, "ic_facebook");
            facebookButton.SetValue(PancakeView.ShadowColorProperty, Color.Black);
            facebookButton.SetValue(KarmaCustomButton.SquareSizeProperty, 20);
            socialLayout.Children.Add(facebookButton);

            var googleButton = new KarmaCustomButton
            {
                Padding = new Thickness(14),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.White
            };
            googleButton.SetBinding(KarmaCustomButton.CommandProperty, "SocialLoginCommand");
            googleButton.SetValue(KarmaCustomButton.CommandParameterProperty, SocialAuthType.Google);
            googleButton.SetValue(KarmaCustomButton.ImageProperty, "ic_google");
            googleButton.SetValue(PancakeView.ShadowColorProperty, Color.Black);
            googleButton.SetValue(KarmaCustomButton.SquareSizeProperty, 22);
            socialLayout.Children.Add(googleButton);

            var appleButton = new KarmaCustomButton
            {
                Padding = new Thickness(12),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.Black
            };
            appleButton.SetBinding(KarmaCustomButton.CommandProperty, "SocialLoginCommand");
            appleButton.SetValue(KarmaCustomButton.CommandParameterProperty, SocialAuthType.Apple);
            appleButton.SetValue(KarmaCustomButton.ImageProperty, "ic_apple");
            appleButton.SetValue(PancakeView.ShadowColorProperty, Color.Black);
            appleButton.SetValue(KarmaCustomButton.SquareSizeProperty, 20);
            socialLayout.Children.Add(appleButton);

            contentLayout.Children.Add(socialLayout);

            var signUpFrame = new Frame
            {
                HeightRequest = 45,
                Padding = new Thickness(0),
                CornerRadius = 8f,
                HasShadow = false,
                Style = GetResource<Style>("SignupFrameStyle")
            };
            signUpFrame.GestureRecognizers.Add(CreateTap("OpenSignUpPageCommand"));

            var signUpContent = new StackLayout
            {
                HorizontalOptions = LayoutOptions.Center,
                Orientation = StackOrientation.Horizontal
            };
            signUpContent.Children.Add(new Image
            {
                WidthRequest = 20,
                HeightRequest = 18,
                Source = "ic_mail"
            });
            signUpContent.Children.Add(new Label
            {
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                FontSize = 14,
                Style = GetResource<Style>("SemiBoldMainBlueTextColorLabelStyle"),
                Text = Translate("SocialSignUpEmailSignUpText")
            });
            signUpFrame.Content = signUpContent;
            contentLayout.Children.Add(signUpFrame);

            var privacyFrame = new Frame
            {
                HeightRequest = 30,
                Margin = new Thickness(0, 0, 0, 15),
                Padding = new Thickness(0),
                VerticalOptions = LayoutOptions.Center,
                BorderColor = Color.White,
                CornerRadius = 8f,
                HasShadow = false
            };
            privacyFrame.SetBinding(VisualElement.IsVisibleProperty, "ShowPrivacyCheckBox");

            var privacyValidTrigger = new DataTrigger(typeof(Frame))
            {
                Binding = new Binding("IsPrivacyValid"),
                Value = "True"
            };
            privacyValidTrigger.Setters.Add(new Setter { Property = Frame.BorderColorProperty, Value = Color.White });
            privacyFrame.Triggers.Add(privacyValidTrigger);

            var privacyInvalidTrigger = new DataTrigger(typeof(Frame))
            {
                Binding = new Binding("IsPrivacyValid"),
                Value = "False"
            };
            privacyInvalidTrigger.Setters.Add(new Setter { Property = Frame.BorderColorProperty, Value = new DynamicResource("DynamicRedColor") });
            privacyFrame.Triggers.Add(privacyInvalidTrigger);

            var privacyContent = new StackLayout
            {
                HeightRequest = 24,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Orientation = StackOrientation.Horizontal
            };

            var privacyCheckBox = new CustomCheckBox();
            privacyCheckBox.SetDynamicResource(CustomCheckBox.DisableImageSourceProperty, "DynamicCheckBoxOffImageName");
            privacyCheckBox.SetDynamicResource(CustomCheckBox.EnableImageSourceProperty, "DynamicCheckBoxOnImageName");
            privacyCheckBox.SetBinding(CustomCheckBox.IsCheckedProperty, new Binding("IsPrivacyBoxChecked", BindingMode.OneWayToSource));
            privacyContent.Children.Add(privacyCheckBox);

            var termsOfUseSpan = new Span
            {
                FontSize = 12,
                Style = GetResource<Style>("SemiBoldMainBlueColorSpanStyle"),
                Text = Translate("SelectGenderTermsAndPrivacyText2")
            };
            termsOfUseSpan.GestureRecognizers.Add(CreateTap("ShowTermsOfUseCommand"));

            var privacyPolicySpan = new Span
            {
                FontSize = 12,
                Style = GetResource<Style>("SemiBoldMainBlueColorSpanStyle"),
                Text = Translate("SelectGenderTermsAndPrivacyText4")
            };
            privacyPolicySpan.GestureRecognizers.Add(CreateTap("ShowPrivacyPolicyCommand"));

            var privacyText = new FormattedString();
            privacyText.Spans.Add(new Span
            {
                FontSize = 12,
                Style = GetResource<Style>("LightSecondaryTextColorSpanStyle"),
                Text = Translate("SelectGenderTermsAndPrivacyIAgreeText")
            });
            privacyText.Spans.Add(termsOfUseSpan);
            privacyText.Spans.Add(new Span
            {
                FontSize = 12,
                Style = GetResource<Style>("LightSecondaryTextColorSpanStyle"),
                Text = "and"
            });
            privacyText.Spans.Add(privacyPolicySpan);

            privacyContent.Children.Add(new Label
            {
                VerticalTextAlignment = TextAlignment.Center,
                FormattedText = privacyText
            });
            privacyFrame.Content = privacyContent;
            contentLayout.Children.Add(privacyFrame);

            var signInLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.Center,
                Orientation = StackOrientation.Horizontal,
                Spacing = 10,
                Margin = new OnIdiom<Thickness> { Phone = new Thickness(0, 10, 0, 0), Tablet = new Thickness(0, 20, 0, 0) }
            };
            signInLayout.GestureRecognizers.Add(CreateTap("OpenSignInPageCommand"));
            signInLayout.Children.Add(new Label
            {
                VerticalTextAlignment = TextAlignment.Center,
                FontSize = 14,
                Style = GetResource<Style>("RegularSecondaryTextColorLabelStyle"),
                Text = Translate("AlreadyHaveAccountText")
            });
            signInLayout.Children.Add(new Label
            {
                VerticalTextAlignment = TextAlignment.Center,
                FontSize = 14,
                Style = GetResource<Style>("SemiBoldMainBlueTextColorLabelStyle"),
                Text = Translate("SocialSignUpLogInText")
            });
            contentLayout.Children.Add(signInLayout);

            var separator = new BoxView
            {
                HeightRequest = 0.5,
                VerticalOptions = LayoutOptions.Center,
                Margin = new OnIdiom<Thickness> { Phone = new Thickness(0, 10), Tablet = new Thickness(0, 20) }
            };
            separator.SetDynamicResource(VisualElement.BackgroundColorProperty, "DynamicSeparatorColor");
            contentLayout.Children.Add(separator);

            var guestLabel = new Label
            {
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                FontSize = 14,
                Style = GetResource<Style>("SemiBoldSecondaryTextColorLabelStyle"),
                Text = Translate("SelectGenderContinueGuestText"),
                Margin = new OnIdiom<Thickness> { Phone = new Thickness(0), Tablet = new Thickness(0, 0, 0, 15) }
            };
            guestLabel.GestureRecognizers.Add(CreateTap("ContinueAsGuestCommand"));
            contentLayout.Children.Add(guestLabel);

            var termsLabel = new TermsAndPrivacyPolicyLabel
            {
                Margin = new Thickness(0),
                HorizontalOptions = LayoutOptions.Fill
            };
            termsLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("ShowPrivacyCheckBox", converter: GetResource<IValueConverter>("BooleanInverter")));
            termsLabel.StartText = Translate("SelectGenderTermsAndPrivacyText1");
            contentLayout.Children.Add(termsLabel);

            mainLayout.Children.Add(contentLayout);

            this.MainLayout = mainLayout;
            this.SignUpFrameStyle = signUpFrame;
            this.Content = mainLayout;
        }
    }
}
