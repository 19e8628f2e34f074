/*
 * Adds placeholder text and a placeholder colour to Picker as bindable properties. The class
 * itself only stores them and leaves their display to whatever renders the picker.
 */
using Xamarin.Forms;

namespace Dralevik.Mobile.Controls
{
    /// <summary>
    /// A picker that shows a placeholder in its own colour while nothing is selected.
    /// </summary>
    public class ExtendedPicker : Picker
    {
        public static readonly BindableProperty PlaceholderProperty =
            BindableProperty.Create(nameof(Placeholder), typeof(string), typeof(ExtendedPicker), default(string));

        /// <summary>
        /// Color.Default means no colour of its own has been chosen; Placeholder starts as null.
        /// </summary>
        public static readonly BindableProperty PlaceholderColorProperty =
            BindableProperty.Create(nameof(PlaceholderColor), typeof(Color), typeof(ExtendedPicker), Color.Default);

        public string Placeholder
        {
            get => (string)GetValue(PlaceholderProperty);
            set => SetValue(PlaceholderProperty, value);
        }

        public Color PlaceholderColor
        {
            get => (Color)GetValue(PlaceholderColorProperty);
            set => SetValue(PlaceholderColorProperty, value);
        }
    }
}
