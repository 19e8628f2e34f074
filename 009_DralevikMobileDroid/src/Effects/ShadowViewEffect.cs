/*
 * Gives the native view an Android elevation shadow scaled from the element's attached ZIndex,
 * falling back to its container when there is no control.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using Dralevik.Mobile.Droid.Effects;
using Dralevik.Mobile.Effects;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Canvas = Android.Graphics.Canvas;
using Color = Android.Graphics.Color;

namespace Dralevik.Mobile.Droid.Effects
{
    public class ShadowViewEffect : PlatformEffect
    {
        private const int MaxSizeOfShadow = 10;

        protected override void OnAttached()
        {
            var viewShadow = Control ?? Container;

            if (viewShadow != null)
            {
                var zIndex = Dralevik.Mobile.Effects.ShadowViewEffect.GetZIndex(Element);
                // Elevation is in pixels, so a ZIndex of 2 gives 20.
                viewShadow.Elevation = MaxSizeOfShadow * zIndex;
            }
        }

        protected override void OnDetached()
        {
        }
    }
}
