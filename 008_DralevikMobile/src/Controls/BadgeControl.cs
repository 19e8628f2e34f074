using Xamarin.Forms;

namespace Dralevik.Mobile.Controls
{
    /// <summary>
    /// Small round badge showing a count in its Text; as a warning badge it shows an
    /// exclamation mark on the pink warning colour.
    /// </summary>
    public class BadgeControl : Button
    {
        private const double BADGE_SIZE = 18;
        private const string WARNING_TEXT = "!";

        public static readonly BindableProperty IsWarningProperty = BindableProperty.Create(nameof(IsWarning), typeof(bool), typeof(BadgeControl), false, propertyChanged: OnIsWarningChanged);

        public bool IsWarning
        {
            get => (bool)GetValue(IsWarningProperty);
            set => SetValue(IsWarningProperty, value);
        }

        public BadgeControl()
        {
            HeightRequest = BADGE_SIZE;
            MinimumWidthRequest = BADGE_SIZE;
            CornerRadius = (int)(BADGE_SIZE / 2);
            Padding = new Thickness(4, 0);
            FontSize = 10;
            TextColor = Color.White;
            HorizontalOptions = LayoutOptions.Start;
            VerticalOptions = LayoutOptions.Center;
            // The badge only informs; taps go to the view under it.
            InputTransparent = true;
        }

        private static void OnIsWarningChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var badge = (BadgeControl)bindable;
            if ((bool)newValue)
            {
                badge.Text = WARNING_TEXT;
                badge.WidthRequest = BADGE_SIZE;
                badge.SetDynamicResource(BackgroundColorProperty, "DynamicPinkColor");
            }
        }
    }
}
