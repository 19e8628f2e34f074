/*
 * Copies each Xamarin.Forms Entry's BackgroundColor onto the native Android control, first when an
 * element is attached and again whenever that property changes; the base renderer handles
 * everything else.
 */
using Android.Content;
using Android.Graphics.Drawables;
using Android.Views;
using System.ComponentModel;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: global::Xamarin.Forms.ExportRenderer(typeof(global::Xamarin.Forms.Entry), typeof(global::Dralevik.Mobile.Droid.Renderers.EntryRenderer))]

namespace Dralevik.Mobile.Droid.Renderers
{
    public class EntryRenderer : Xamarin.Forms.Platform.Android.EntryRenderer
    {
        public EntryRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Entry> e)
        {
            base.OnElementChanged(e);

            // A null new element means the renderer is being detached, so there is no colour to
            // apply.
            if (e.NewElement == null)
                return;

            Control?.SetBackgroundColor(((Entry)e.NewElement).BackgroundColor.ToAndroid());
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);

            // Only BackgroundColor changes are copied here; every other property change is left to
            // the base call above.
            if (e.PropertyName == VisualElement.BackgroundColorProperty.PropertyName)
                Control?.SetBackgroundColor(Element.BackgroundColor.ToAndroid());
        }
    }
}
