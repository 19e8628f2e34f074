/*
 * Replaces the default Switch renderer to tint the thumb and track itself. When checked, both use
 * the element's OnColor. When unchecked, both use a fixed grey, and the track always gets the
 * thumb colour at half alpha. The native CheckedChange event writes IsToggled back to the Forms
 * element and reapplies the tint.
 */
using Android.Content;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Switch = Xamarin.Forms.Switch;
using SwitchRenderer = Xamarin.Forms.Platform.Android.SwitchRenderer;
using Android.Widget;
using Android.Graphics;

[assembly: global::Xamarin.Forms.ExportRenderer(typeof(global::Xamarin.Forms.Switch), typeof(global::Dralevik.Mobile.Droid.Renderers.BaseSwitchRenderer))]

namespace Dralevik.Mobile.Droid.Renderers
{
    public class BaseSwitchRenderer : SwitchRenderer
    {
        /// <summary>
        /// Opaque grey used for the unchecked thumb and, at half alpha, for the unchecked track.
        /// </summary>
        static readonly Android.Graphics.Color DefaultSwitchColor = new Android.Graphics.Color(134, 138, 159);

        public BaseSwitchRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Switch> e)
        {
            base.OnElementChanged(e);
            if (e.NewElement != null)
            {
                // Tints immediately so the initial state matches before any toggle.
                ChangeColor(Control.Checked);
                Control.CheckedChange += OnCheckedChange;
            }

            if (e.OldElement != null)
            {
                Control.CheckedChange -= OnCheckedChange;
            }
        }

        private void OnCheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            ((IElementController)Element).SetValueFromRenderer(Switch.IsToggledProperty, e.IsChecked);
            ChangeColor(e.IsChecked);
        }

        private void ChangeColor(bool isChecked)
        {
            var onColor = isChecked ? Element.OnColor.ToAndroid() : DefaultSwitchColor;
            // Color is a struct, so this is a copy, and changing its alpha leaves onColor opaque.
            var offColor = onColor;
            // 0x80 of 0xFF makes the track about 50% transparent.
            offColor.A = 0x80;
            Control.ThumbDrawable.SetColorFilter(onColor, PorterDuff.Mode.SrcAtop);
            Control.TrackDrawable.SetColorFilter(offColor, PorterDuff.Mode.SrcAtop);
        }

    }
}
