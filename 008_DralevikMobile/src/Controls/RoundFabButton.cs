/*
 * Draws a 56-unit circular, shadowed panel with a centred 24-unit icon bound to its own Icon
 * property, and turns a tap into a call to the bound Command. The command runs with a null
 * parameter and only when CanExecute(null) returns true. With no command set, a tap does nothing.
 */
using System;
using System.Windows.Input;
using Xamarin.Forms;

namespace Dralevik.Mobile.Controls
{
    /// <summary>
    /// Round floating button showing an icon; a tap runs Command.
    /// </summary>
    public class RoundFabButton : PancakeView
    {
        private const double BUTTON_SIZE = 56;
        private const double ICON_SIZE = 24;

        public static readonly BindableProperty IconProperty = BindableProperty.Create(nameof(Icon), typeof(ImageSource), typeof(RoundFabButton), null);

        public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(RoundFabButton));

        public ImageSource Icon
        {
            get => (ImageSource)GetValue(IconProperty);
            set => SetValue(IconProperty, value);
        }

        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        public RoundFabButton()
        {
            WidthRequest = BUTTON_SIZE;
            HeightRequest = BUTTON_SIZE;
            // Half the size as the corner radius turns the square panel into a circle: 56 / 2 =
            // 28. The shadow uses the same radius so it follows the circle.
            CornerRadius = BUTTON_SIZE / 2;
            HasShadow = true;
            Elevation = 4;
            ShadowOpacity = 0.2f;
            ShadowCornerRadius = BUTTON_SIZE / 2;

            var icon = new Image
            {
                WidthRequest = ICON_SIZE,
                HeightRequest = ICON_SIZE,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            // The binding source is the button itself, not its BindingContext, so an Icon set on
            // the button reaches the inner image.
            icon.SetBinding(Image.SourceProperty, new Binding(nameof(Icon), source: this));
            Content = icon;

            var tapGestureRecognizer = new TapGestureRecognizer();
            tapGestureRecognizer.Tapped += OnTapped;
            GestureRecognizers.Add(tapGestureRecognizer);
        }

        private void OnTapped(object sender, EventArgs e)
        {
            if (Command?.CanExecute(null) == true)
            {
                Command.Execute(null);
            }
        }
    }
}
