/*
 * Strikes through a native TextView's text on attach. The cast throws if Control is not a
 * TextView, and the assignment replaces any other paint flags.
 */
using Android.Content;
using Android.Widget;
using Xamarin.Forms.Platform.Android;
using Dralevik.Mobile.Droid.Effects;
using Xamarin.Forms;

namespace Dralevik.Mobile.Droid.Effects
{
    public class StrikeThroughEffect : PlatformEffect
    {
        protected override void OnAttached()
        {
            var nativeControl = (TextView)Control;
            nativeControl.PaintFlags = Android.Graphics.PaintFlags.StrikeThruText;
        }

        protected override void OnDetached()
        {
        }
    }
}
