/*
 * Replaces the native background of each Xamarin.Forms Editor on Android with a transparent
 * drawable, once an element and its control both exist.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: global::Xamarin.Forms.ExportRenderer(typeof(global::Xamarin.Forms.Editor), typeof(global::Dralevik.Mobile.Droid.Renderers.EditorRenderer))]

namespace Dralevik.Mobile.Droid.Renderers
{
    public class EditorRenderer : Xamarin.Forms.Platform.Android.EditorRenderer
    {
        public EditorRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Editor> e)
        {
            base.OnElementChanged(e);

            if (e.NewElement != null && Control != null)
            {
                // SetBackground swaps out the platform's default background drawable completely,
                // so none of it is drawn any more.
                var gdTransparent = new GradientDrawable();
                gdTransparent.SetColor((int)Android.Graphics.Color.Transparent);

                Control.SetBackground(gdTransparent);
            }
        }
    }
}
