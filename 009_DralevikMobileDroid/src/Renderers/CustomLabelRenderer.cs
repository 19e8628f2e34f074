/*
 * Registered as the renderer for every Xamarin.Forms Label; it keeps the default label rendering
 * but turns off the native view's vertical scroll bar whenever the element changes.
 */
using Android.Content;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: global::Xamarin.Forms.ExportRenderer(typeof(global::Xamarin.Forms.Label), typeof(global::Dralevik.Mobile.Droid.Renderers.CustomLabelRenderer))]

namespace Dralevik.Mobile.Droid.Renderers
{
    public class CustomLabelRenderer : LabelRenderer
    {
        public CustomLabelRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Label> e)
        {
            base.OnElementChanged(e);
            // Set after base.OnElementChanged, which is where the native view is created.
            Control.VerticalScrollBarEnabled = false;
        }
    }
}
