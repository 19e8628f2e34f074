/*
 * Lays out a menu row as a horizontal stack: a 20-point icon, a title that fills the remaining
 * width and an optional 12-point trailing image. A tap anywhere on the row becomes
 * Command.Execute(null). Title and LeftImageSource reach their views through bindings sourced on
 * this view, while the trailing image is driven only by the RightImageType change callback.
 */
using System;
using System.Windows.Input;
using Xamarin.Forms;

namespace Dralevik.Mobile.Controls
{
    /// <summary>
    /// Row of the profile menu: an icon, the title and, for RightArrow, an arrow at the end; a
    /// tap runs Command.
    /// </summary>
    public class ProfileMoreButton : ContentView
    {
        public static readonly BindableProperty TitleProperty = BindableProperty.Create(nameof(Title), typeof(string), typeof(ProfileMoreButton), null);

        public static readonly BindableProperty LeftImageSourceProperty = BindableProperty.Create(nameof(LeftImageSource), typeof(ImageSource), typeof(ProfileMoreButton), null);

        /// <summary>
        /// None is the default and does not raise the change callback, which is why the trailing
        /// image is also created hidden.
        /// </summary>
        public static readonly BindableProperty RightImageTypeProperty = BindableProperty.Create(nameof(RightImageType), typeof(RightImageType), typeof(ProfileMoreButton), RightImageType.None, propertyChanged: OnRightImageTypeChanged);

        public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(ProfileMoreButton));

        private readonly Image _rightImage;

        public string Title
        {
            get => (string)GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }

        public ImageSource LeftImageSource
        {
            get => (ImageSource)GetValue(LeftImageSourceProperty);
            set => SetValue(LeftImageSourceProperty, value);
        }

        public RightImageType RightImageType
        {
            get => (RightImageType)GetValue(RightImageTypeProperty);
            set => SetValue(RightImageTypeProperty, value);
        }

        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        public ProfileMoreButton()
        {
            var leftImage = new Image
            {
                WidthRequest = 20,
                HeightRequest = 20,
                VerticalOptions = LayoutOptions.Center
            };
            // Bound with this view as the source rather than the BindingContext, so
            // LeftImageSource must be set on the button itself.
            leftImage.SetBinding(Image.SourceProperty, new Binding(nameof(LeftImageSource), source: this));

            // FillAndExpand on the title takes the spare width and pushes the trailing image to
            // the row's end.
            var titleLabel = new Label
            {
                FontSize = 14,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                VerticalTextAlignment = TextAlignment.Center
            };
            titleLabel.SetBinding(Label.TextProperty, new Binding(nameof(Title), source: this));
            titleLabel.SetDynamicResource(Label.TextColorProperty, "DynamicPrimaryTextColor");

            _rightImage = new Image
            {
                WidthRequest = 12,
                HeightRequest = 12,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.End,
                IsVisible = false
            };

            var tapGestureRecognizer = new TapGestureRecognizer();
            tapGestureRecognizer.Tapped += OnTapped;
            // The recognizer is on the whole view, padding included, so the row reacts to a tap
            // anywhere inside it.
            GestureRecognizers.Add(tapGestureRecognizer);

            Content = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(20, 10),
                Spacing = 15,
                Children = { leftImage, titleLabel, _rightImage }
            };
        }

        private static void OnRightImageTypeChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var button = (ProfileMoreButton)bindable;
            var type = (RightImageType)newValue;

            // Only RightArrow shows the image; None or any other value hides it.
            button._rightImage.IsVisible = type == RightImageType.RightArrow;
            // The source is assigned only when switching to RightArrow; switching back to None
            // hides the image but keeps the source.
            if (type == RightImageType.RightArrow)
            {
                button._rightImage.SetDynamicResource(Image.SourceProperty, "DynamicAngleRightBlueImageName");
            }
        }

        private void OnTapped(object sender, EventArgs e)
        {
            // No parameter is passed: CanExecute and Execute both receive null, and nothing runs
            // if Command is unset or refuses.
            if (Command?.CanExecute(null) == true)
            {
                Command.Execute(null);
            }
        }
    }
}
