/*
 * Wraps a PancakeView so it acts as a button. A tap gesture raises Tapped and then runs Command,
 * and a ShadowPower value is turned into the view's shadow settings. Changes to Text, Image or
 * SquareSize go through UpdateGeneratedContent, which creates an image-and-label row the first
 * time and afterwards only refreshes those two views. _hasGeneratedContent marks whether the
 * current Content came from that method, so content supplied in XAML or code is left alone.
 */
using System;
using System.Windows.Input;
using Xamarin.Forms;

namespace Dralevik.Mobile.Controls
{
    /// <summary>
    /// Tappable rounded container used as the app's button. It shows its own content, or, when
    /// only Image and Text are set, a centred icon of SquareSize followed by the text.
    /// </summary>
    public class KarmaCustomButton : PancakeView
    {
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(KarmaCustomButton), null, propertyChanged: OnAppearancePropertyChanged);

        public static readonly BindableProperty ImageProperty = BindableProperty.Create(nameof(Image), typeof(ImageSource), typeof(KarmaCustomButton), null, propertyChanged: OnAppearancePropertyChanged);

        public static readonly BindableProperty SquareSizeProperty = BindableProperty.Create(nameof(SquareSize), typeof(double), typeof(KarmaCustomButton), 20d, propertyChanged: OnAppearancePropertyChanged);

        /// <summary>
        /// The callback only runs on a change, so a button that never sets ShadowPower keeps the
        /// HasShadow = true set by the constructor.
        /// </summary>
        public static readonly BindableProperty ShadowPowerProperty = BindableProperty.Create(nameof(ShadowPower), typeof(double), typeof(KarmaCustomButton), 0d, propertyChanged: OnShadowPowerChanged);

        public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(KarmaCustomButton));

        public static readonly BindableProperty CommandParameterProperty = BindableProperty.Create(nameof(CommandParameter), typeof(object), typeof(KarmaCustomButton));

        /// <summary>
        /// Raised on each enabled tap, before Command runs, with empty event args.
        /// </summary>
        public event EventHandler Tapped;

        private Image _image;
        private Label _label;
        /// <summary>
        /// True once Content holds the generated row; it separates that row from content supplied
        /// by the user.
        /// </summary>
        private bool _hasGeneratedContent;

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        public ImageSource Image
        {
            get => (ImageSource)GetValue(ImageProperty);
            set => SetValue(ImageProperty, value);
        }

        public double SquareSize
        {
            get => (double)GetValue(SquareSizeProperty);
            set => SetValue(SquareSizeProperty, value);
        }

        /// <summary>
        /// Strength of the coloured shadow under the button; 0 draws none.
        /// </summary>
        public double ShadowPower
        {
            get => (double)GetValue(ShadowPowerProperty);
            set => SetValue(ShadowPowerProperty, value);
        }

        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        public object CommandParameter
        {
            get => GetValue(CommandParameterProperty);
            set => SetValue(CommandParameterProperty, value);
        }

        public KarmaCustomButton()
        {
            CornerRadius = 5;
            HasShadow = true;

            var tapGestureRecognizer = new TapGestureRecognizer();
            tapGestureRecognizer.Tapped += OnTapped;
            GestureRecognizers.Add(tapGestureRecognizer);
        }

        private void OnTapped(object sender, EventArgs e)
        {
            // A disabled button neither raises Tapped nor runs Command.
            if (!IsEnabled)
            {
                return;
            }

            Tapped?.Invoke(this, EventArgs.Empty);

            if (Command?.CanExecute(CommandParameter) == true)
            {
                Command.Execute(CommandParameter);
            }
        }

        private static void OnShadowPowerChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var button = (KarmaCustomButton)bindable;
            var power = (double)newValue;

            // The power gives both the lift of the shadow and how strongly it shows.
            button.HasShadow = power > 0;
            // Example: power 4 gives elevation 4, offset (0, 4) and opacity 0.4. Power 15 gives
            // elevation 15 but opacity 1, the cap. Power 2.5 gives elevation 2, since Math.Round
            // rounds halves to the even number.
            button.Elevation = (int)Math.Round(power);
            button.PointShadowOffset = new Point(0, power);
            button.ShadowOpacity = (float)Math.Min(1d, power / 10d);
        }

        private static void OnAppearancePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((KarmaCustomButton)bindable).UpdateGeneratedContent();
        }

        /// <summary>
        /// Builds the icon and text row once, and only when no content was given by the user.
        /// </summary>
        private void UpdateGeneratedContent()
        {
            // Content that exists but was not generated here came from the user and is kept as is.
            if (Content != null && !_hasGeneratedContent)
            {
                return;
            }

            // Any change to Text, Image or SquareSize while Content is empty creates the row, even
            // a SquareSize change with no text or image set; both views then stay hidden.
            if (!_hasGeneratedContent)
            {
                _image = new Image
                {
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.Center
                };
                _label = new Label
                {
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalTextAlignment = TextAlignment.Center
                };
                var layout = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center,
                    Spacing = 8,
                    Children = { _image, _label }
                };

                _hasGeneratedContent = true;
                Content = layout;
            }

            // Each call refreshes all four values from the current properties, so the order in
            // which Text, Image and SquareSize are set does not matter.
            _image.Source = Image;
            // A missing image or empty text hides that view instead of leaving an empty slot.
            _image.IsVisible = Image != null;
            _image.WidthRequest = SquareSize;
            _image.HeightRequest = SquareSize;
            _label.Text = Text;
            _label.IsVisible = !string.IsNullOrEmpty(Text);
        }
    }
}
