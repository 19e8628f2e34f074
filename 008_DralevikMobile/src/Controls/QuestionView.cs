/*
 * Presents a question row and a hidden answer block inside a rounded PancakeView card. Whether the
 * card is open is held only in the answer block's IsVisible. ChangeQuestionViewState flips it and
 * sets the arrow to match, and a tap on the question row does that and then raises QuestionTapped.
 * The link line under the answer shows only when Link is non-empty, and a tap on it hands Link to
 * LinkCommand.
 */
using System;
using System.Windows.Input;
using Xamarin.Forms;

namespace Dralevik.Mobile.Controls
{
    /// <summary>
    /// Question card that opens to show its answer and, when set, a link; a tap on the question
    /// opens or closes the card and raises QuestionTapped.
    /// </summary>
    public class QuestionView : ContentView
    {
        public static readonly BindableProperty QuestionTextProperty = BindableProperty.Create(nameof(QuestionText), typeof(string), typeof(QuestionView), null);

        public static readonly BindableProperty AnswerTextProperty = BindableProperty.Create(nameof(AnswerText), typeof(string), typeof(QuestionView), null);

        public static readonly BindableProperty LinkProperty = BindableProperty.Create(nameof(Link), typeof(string), typeof(QuestionView), null, propertyChanged: OnLinkChanged);

        public static readonly BindableProperty LinkCommandProperty = BindableProperty.Create(nameof(LinkCommand), typeof(ICommand), typeof(QuestionView));

        /// <summary>
        /// Raised after the card has already opened or closed, and only for taps on the question
        /// row, not for calls to ChangeQuestionViewState.
        /// </summary>
        public event EventHandler QuestionTapped;

        private readonly StackLayout _answerLayout;
        private readonly Label _linkLabel;
        private readonly Image _arrowImage;

        public string QuestionText
        {
            get => (string)GetValue(QuestionTextProperty);
            set => SetValue(QuestionTextProperty, value);
        }

        public string AnswerText
        {
            get => (string)GetValue(AnswerTextProperty);
            set => SetValue(AnswerTextProperty, value);
        }

        public string Link
        {
            get => (string)GetValue(LinkProperty);
            set => SetValue(LinkProperty, value);
        }

        public ICommand LinkCommand
        {
            get => (ICommand)GetValue(LinkCommandProperty);
            set => SetValue(LinkCommandProperty, value);
        }

        public QuestionView()
        {
            var questionLabel = new Label
            {
                FontSize = 14,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center
            };
            questionLabel.SetBinding(Label.TextProperty, new Binding(nameof(QuestionText), source: this));
            questionLabel.SetDynamicResource(Label.TextColorProperty, "DynamicPrimaryTextColor");

            _arrowImage = new Image
            {
                WidthRequest = 10,
                VerticalOptions = LayoutOptions.Center
            };
            _arrowImage.SetDynamicResource(Image.SourceProperty, "DynamicArrowDownImageName");

            var questionLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Children = { questionLabel, _arrowImage }
            };
            var questionTap = new TapGestureRecognizer();
            questionTap.Tapped += OnQuestionTapped;
            // Only the question row carries this recognizer, so taps on the answer text leave the
            // card open.
            questionLayout.GestureRecognizers.Add(questionTap);

            var answerLabel = new Label
            {
                FontSize = 12
            };
            answerLabel.SetBinding(Label.TextProperty, new Binding(nameof(AnswerText), source: this));
            answerLabel.SetDynamicResource(Label.TextColorProperty, "DynamicSecondaryTextColor");

            _linkLabel = new Label
            {
                FontSize = 12,
                TextDecorations = TextDecorations.Underline,
                IsVisible = false
            };
            // The link label shows the Link string itself as its text.
            _linkLabel.SetBinding(Label.TextProperty, new Binding(nameof(Link), source: this));
            _linkLabel.SetDynamicResource(Label.TextColorProperty, "DynamicMainBlueColor");
            var linkTap = new TapGestureRecognizer();
            linkTap.Tapped += OnLinkTapped;
            _linkLabel.GestureRecognizers.Add(linkTap);

            // Hidden at first, so every card starts closed with the arrow unrotated.
            _answerLayout = new StackLayout
            {
                Spacing = 5,
                IsVisible = false,
                Children = { answerLabel, _linkLabel }
            };

            // The card's corner radius, half-point border and white background are passed as
            // PancakeView properties.
            Content = new PancakeView
            {
                Padding = new Thickness(15),
                CornerRadius = 10,
                BorderThickness = 0.5f,
                BorderColor = Color.FromHex("#ECECEC"),
                BackgroundColor = Color.White,
                Content = new StackLayout
                {
                    Spacing = 10,
                    Children = { questionLayout, _answerLayout }
                }
            };
        }

        /// <summary>
        /// Opens a closed card and closes an open one.
        /// </summary>
        public void ChangeQuestionViewState()
        {
            // There is no animation here: the answer appears or disappears at once, and the arrow
            // jumps to 180 degrees when open and 0 when closed.
            _answerLayout.IsVisible = !_answerLayout.IsVisible;
            _arrowImage.Rotation = _answerLayout.IsVisible ? 180 : 0;
        }

        private void OnQuestionTapped(object sender, EventArgs e)
        {
            ChangeQuestionViewState();
            // Handlers run after the flip, so the card is already in its new state when they are
            // called.
            QuestionTapped?.Invoke(this, EventArgs.Empty);
        }

        private void OnLinkTapped(object sender, EventArgs e)
        {
            // The link string is both the CanExecute argument and the command parameter; nothing
            // runs without a command or when it refuses.
            if (LinkCommand?.CanExecute(Link) == true)
            {
                LinkCommand.Execute(Link);
            }
        }

        /// <summary>
        /// Uses IsNullOrEmpty, so a whitespace-only Link still shows the link line, while a null or
        /// empty one hides it.
        /// </summary>
        private static void OnLinkChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((QuestionView)bindable)._linkLabel.IsVisible = !string.IsNullOrEmpty(newValue as string);
        }
    }
}
