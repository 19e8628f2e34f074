/*
 * Shows a media type as a small rounded, upper-cased tag and hides the tag when the value is null,
 * empty or whitespace; the change callback updates the text and the visibility together.
 */
using Xamarin.Forms;

namespace Dralevik.Mobile.Controls
{
    /// <summary>
    /// Corner tag naming the media type of a retailer or sale (for example "video"); hidden while
    /// there is none.
    /// </summary>
    public class MediaTypeControl : PancakeView
    {
        public static readonly BindableProperty MediaTypeProperty = BindableProperty.Create(nameof(MediaType), typeof(string), typeof(MediaTypeControl), null, propertyChanged: OnMediaTypeChanged);

        private readonly Label _label;

        public string MediaType
        {
            get => (string)GetValue(MediaTypeProperty);
            set => SetValue(MediaTypeProperty, value);
        }

        public MediaTypeControl()
        {
            CornerRadius = 4;
            Padding = new Thickness(6, 2);
            // Starts hidden because the change callback does not run for the default null value.
            IsVisible = false;
            SetDynamicResource(BackgroundColorProperty, "DynamicMainBlueColor");

            _label = new Label
            {
                FontSize = 10,
                TextColor = Color.White,
                MaxLines = 1
            };

            Content = _label;
        }

        private static void OnMediaTypeChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (MediaTypeControl)bindable;
            var mediaType = newValue as string;

            // For example "video" becomes "VIDEO" and shows the tag; "  " is still written but the
            // tag stays hidden.
            control._label.Text = mediaType?.ToUpperInvariant();
            control.IsVisible = !string.IsNullOrWhiteSpace(mediaType);
        }
    }
}
