/*
 * Builds the "how it works" page in code: a two-row grid with a navigation bar above a vertical
 * scroll holding three illustrated steps, a separator, two horizontally scrolling cards, and a
 * bound FAQ list with a load-more button. Factory methods build the repeated views, drawing text
 * from Translate and styles from FindStaticResource. Commands and flags bind by name, so they only
 * take effect once the BindingContext exposes them.
 */
using System;
using System.Collections.Generic;
using Dralevik.Mobile.Controls;
using Dralevik.Mobile.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dralevik.Mobile.Pages
{
    public partial class HowItWorksPage : BaseContentPage
    {
        private HowItWorksPage Root;
        /// <summary>
        /// Keeps the outer scroll and both card stacks so other members of the partial class can
        /// reach them after InitializeComponent runs.
        /// </summary>
        private ScrollView MainScoll;
        private StackLayout FirstMainQuestion;
        private StackLayout SecondMainQuestion;

        /// <summary>
        /// The top row height comes from the NavigationBarHeight resource and the star row gives
        /// the scroll all remaining height. The cards scroll's -20 horizontal margin cancels the
        /// main stack's 20 padding so cards scroll to the screen edges, while the cards stack's own
        /// 20 padding restores the inset. FAQ text is set only for phone and tablet; any other
        /// idiom leaves it null.
        /// </summary>
        private void InitializeComponent()
        {
            var grid = new Grid();
            var mainScroll = new ScrollView();
            var mainStack = new StackLayout();
            var firstCardStack = new StackLayout();
            var secondCardStack = new StackLayout();

            Root = this;
            MainScoll = mainScroll;
            FirstMainQuestion = firstCardStack;
            SecondMainQuestion = secondCardStack;

            grid.BackgroundColor = Color.White;
            grid.RowSpacing = 0d;
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(Convert.ToDouble(FindStaticResource("NavigationBarHeight"))) });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            var navigationBar = new NavigationBar();
            Grid.SetRow(navigationBar, 0);
            grid.Children.Add(navigationBar);

            Grid.SetRow(mainScroll, 1);
            mainStack.Padding = new Thickness(20d);
            mainStack.Spacing = 0d;

            var goShoppingImage = CreateStepImage("DynamicGoShoppingImageName", new Thickness(0d, 0d, 0d, 10d));
            var goShoppingTap = new TapGestureRecognizer();
            goShoppingTap.SetBinding(TapGestureRecognizer.CommandProperty, "GoToShopsCommand");
            goShoppingImage.GestureRecognizers.Add(goShoppingTap);
            mainStack.Children.Add(goShoppingImage);
            mainStack.Children.Add(CreateStepTitle("GoShopping"));
            mainStack.Children.Add(CreateStepText("CheckOutCashback", new Thickness(0d, 0d, 0d, 10d)));

            mainStack.Children.Add(CreateStepImage("DynamicRackUpCashImageName", new Thickness(0d, 40d, 0d, 10d)));
            mainStack.Children.Add(CreateStepTitle("EarnCash"));
            mainStack.Children.Add(CreateStepText("GetRealMoney", new Thickness(0d, 0d, 0d, 10d)));

            mainStack.Children.Add(CreateStepImage("DynamicGetPaidDirectlyImageName", new Thickness(0d, 40d, 0d, 10d)));
            mainStack.Children.Add(CreateStepTitle("GetPaid"));
            mainStack.Children.Add(CreateStepText("CashOutEverySeason", new Thickness(0d, 0d, 0d, 40d)));

            var separator = new BoxView
            {
                HeightRequest = 0.5,
                Margin = new Thickness(0d, 0d, 0d, 35d),
                Color = new Color(0.8470588326454163, 0.8470588326454163, 0.8470588326454163, 1d)
            };
            mainStack.Children.Add(separator);

            var cardsScroll = new ScrollView
            {
                Margin = new Thickness(-20d, 0d),
                HorizontalScrollBarVisibility = ScrollBarVisibility.Never,
                Orientation = ScrollOrientation.Horizontal
            };
            var cardsStack = new StackLayout
            {
                Padding = new Thickness(20d, 5d),
                Orientation = StackOrientation.Horizontal,
                Spacing = 20d
            };

            firstCardStack.Spacing = 20d;
            firstCardStack.Children.Add(CreateCardTitle("WhatHappensNextTitle"));
            firstCardStack.Children.Add(CreateCardText("WhatHappensNextText"));
            cardsStack.Children.Add(CreateCard(firstCardStack));

            secondCardStack.Spacing = 20d;
            secondCardStack.Children.Add(CreateCardTitle("TermsAndConditionsTitle"));
            secondCardStack.Children.Add(CreateCardText("TermsAndConditionsText"));
            var readMoreLabel = new Label
            {
                VerticalOptions = LayoutOptions.EndAndExpand,
                HorizontalTextAlignment = TextAlignment.End
            };
            readMoreLabel.SetDynamicResource(Label.FontFamilyProperty, "DynamicLightFontName");
            readMoreLabel.FontSize = 16d;
            readMoreLabel.Text = Translate("ReadMore");
            readMoreLabel.SetDynamicResource(Label.TextColorProperty, "DynamicMainBlueColor");
            var readMoreTap = new TapGestureRecognizer();
            readMoreTap.SetBinding(TapGestureRecognizer.CommandProperty, "ReadFullPolicyCommand");
            readMoreLabel.GestureRecognizers.Add(readMoreTap);
            secondCardStack.Children.Add(readMoreLabel);
            cardsStack.Children.Add(CreateCard(secondCardStack));

            cardsScroll.Content = cardsStack;
            mainStack.Children.Add(cardsScroll);

            var faqLabel = new Label
            {
                Margin = new Thickness(0d, 35d, 0d, 20d),
                LineBreakMode = LineBreakMode.WordWrap
            };
            faqLabel.Style = (Style)FindStaticResource("ExtraBoldPrimaryTextColorLabelStyle");
            var phoneFaqText = Translate("FrequentlyAskedQuestions");
            var tabletFaqText = Translate("FrequentlyAskedQuestionsOneLine");
            faqLabel.Text = Device.Idiom == TargetIdiom.Phone
                ? phoneFaqText
                : Device.Idiom == TargetIdiom.Tablet ? tabletFaqText : null;
            var faqFontSize = new OnPlatform<double>();
            faqFontSize.Platforms.Add(new On { Platform = new List<string> { Device.Android }, Value = 22d });
            faqFontSize.Platforms.Add(new On { Platform = new List<string> { Device.iOS }, Value = 24d });
            faqLabel.FontSize = faqFontSize;
            mainStack.Children.Add(faqLabel);

            var questionsStack = new StackLayout();
            questionsStack.SetBinding(BindableLayout.ItemsSourceProperty, "Questions");
            questionsStack.Spacing = 10d;
            BindableLayout.SetItemTemplate(questionsStack, CreateQuestionTemplate());
            mainStack.Children.Add(questionsStack);

            var loadMoreButton = new Button { HorizontalOptions = LayoutOptions.Center };
            loadMoreButton.SetBinding(Button.CommandProperty, "LoadMoreQuestionsCommand");
            loadMoreButton.SetBinding(VisualElement.IsVisibleProperty, "IsNeedToShowLoadMoreQuestions");
            loadMoreButton.BackgroundColor = Color.Transparent;
            loadMoreButton.SetDynamicResource(Button.FontFamilyProperty, "DynamicSemiBoldFontName");
            loadMoreButton.FontSize = 14d;
            loadMoreButton.Text = Translate("LoadMore");
            loadMoreButton.SetDynamicResource(Button.TextColorProperty, "DynamicMainBlueColor");
            mainStack.Children.Add(loadMoreButton);

            mainScroll.Content = mainStack;
            grid.Children.Add(mainScroll);
            Content = grid;
        }

        private Image CreateStepImage(string sourceKey, Thickness margin)
        {
            var image = new Image
            {
                HeightRequest = 100d,
                Margin = margin,
                HorizontalOptions = LayoutOptions.Center
            };
            // A dynamic resource, so the image follows the key if its value is replaced at
            // runtime.
            image.SetDynamicResource(Image.SourceProperty, sourceKey);
            return image;
        }

        private Label CreateStepTitle(string textKey)
        {
            var label = new Label
            {
                Margin = new Thickness(0d, 0d, 0d, 10d),
                HorizontalTextAlignment = TextAlignment.Center,
                FontSize = 24d
            };
            label.Style = (Style)FindStaticResource("ExtraBoldPrimaryTextColorLabelStyle");
            label.Text = Translate(textKey);
            return label;
        }

        private Label CreateStepText(string textKey, Thickness margin)
        {
            var label = new Label
            {
                Margin = margin,
                HorizontalTextAlignment = TextAlignment.Center,
                FontSize = 16d,
                LineBreakMode = LineBreakMode.WordWrap
            };
            label.Style = (Style)FindStaticResource("LightSecondaryTextColorLabelStyle");
            label.Text = Translate(textKey);
            return label;
        }

        private Label CreateCardTitle(string textKey)
        {
            var label = new Label
            {
                FontSize = 18d,
                LineBreakMode = LineBreakMode.WordWrap
            };
            label.Style = (Style)FindStaticResource("SemiBoldPrimaryTextColorLabelStyle");
            label.Text = Translate(textKey);
            return label;
        }

        private Label CreateCardText(string textKey)
        {
            var label = new Label
            {
                FontSize = 16d,
                LineBreakMode = LineBreakMode.WordWrap
            };
            label.Style = (Style)FindStaticResource("LightSecondaryTextColorLabelStyle");
            label.Text = Translate(textKey);
            return label;
        }

        /// <summary>
        /// Static because it uses only its argument: the content is wrapped in a bordered, rounded,
        /// shadowed card.
        /// </summary>
        private static PancakeView CreateCard(View content)
        {
            var card = new PancakeView();
            card.SetValue(Xamarin.Forms.Layout.PaddingProperty, new Thickness(20d));
            card.SetValue(VisualElement.BackgroundColorProperty, Color.White);
            card.SetValue(PancakeView.BorderColorProperty, new Color(0.9254902005195618, 0.9254902005195618, 0.9254902005195618, 1d));
            card.SetValue(PancakeView.BorderThicknessProperty, 0.5f);
            card.SetValue(PancakeView.CornerRadiusProperty, new CornerRadius(10d));
            card.SetValue(PancakeView.ElevationProperty, 2);
            card.SetValue(PancakeView.ShadowCornerRadiusProperty, new CornerRadius(4d));
            card.SetValue(PancakeView.ShadowOpacityProperty, 0.3f);
            card.SetValue(ContentView.ContentProperty, content);
            return card;
        }

        /// <summary>
        /// Looks in the page's own Resources first, then falls back to the application dictionary,
        /// whose indexer throws when the key is in neither.
        /// </summary>
        private object FindStaticResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            return Application.Current.Resources[key];
        }

        private static string Translate(string key)
        {
            return (string)((IMarkupExtension)new TranslateExtension { Text = key }).ProvideValue(null);
        }
    }
}
