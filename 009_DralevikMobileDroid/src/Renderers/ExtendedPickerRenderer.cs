/*
 * Styles the ExtendedPicker control on Android as a bare field: no underline, no padding, and its
 * Placeholder shown as the native hint in PlaceholderColor. The hint is set when an element is
 * attached and is refreshed through UpdatePickerPlaceholder whenever the placeholder properties
 * change.
 */
using Android.Content;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Text;
using System.ComponentModel;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using AUtil = Android.Util;

[assembly: global::Xamarin.Forms.ExportRenderer(typeof(global::Dralevik.Mobile.Controls.ExtendedPicker), typeof(global::Dralevik.Mobile.Droid.Renderers.ExtendedPickerRenderer))]

namespace Dralevik.Mobile.Droid.Renderers
{
    public class ExtendedPickerRenderer : PickerRenderer
    {
        public ExtendedPickerRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Picker> e)
        {
            base.OnElementChanged(e);

            if (e.NewElement is Controls.ExtendedPicker extendedPicker)
            {
                Control.Background = null; // Removes the underline
                Control.SetHintTextColor(extendedPicker.PlaceholderColor.ToAndroid());
                Control.SetPadding(0, 0, 0, 0);
                UpdatePickerPlaceholder();
            }
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);

            // Apart from the two placeholder properties, any property change while no item is
            // selected also reapplies the hint. For example, clearing the selection restores the
            // hint.
            if (e.PropertyName == Controls.ExtendedPicker.PlaceholderProperty.PropertyName ||
                e.PropertyName == Controls.ExtendedPicker.PlaceholderColorProperty.PropertyName ||
                Element.SelectedItem == null)
            {
                UpdatePickerPlaceholder();
            }
        }

        private void UpdatePickerPlaceholder()
        {
            if (Element is Controls.ExtendedPicker extendedPicker && Control != null)
            {
                // Android shows the hint only while the field's text is empty.
                Control.Hint = extendedPicker.Placeholder;
                Control.SetHintTextColor(extendedPicker.PlaceholderColor.ToAndroid());
            }
        }
    }
}
