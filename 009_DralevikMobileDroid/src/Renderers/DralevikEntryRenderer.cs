using Android.Content;
using Android.Graphics;
using Dralevik.Mobile.Controls;
using Xamarin.Forms.Platform.Android;

[assembly: global::Xamarin.Forms.ExportRenderer(typeof(global::Dralevik.Mobile.Controls.DralevikEntry), typeof(global::Dralevik.Mobile.Droid.Renderers.DralevikEntryRenderer))]

namespace Dralevik.Mobile.Droid.Renderers
{
    /// <summary>
    /// Derives from this namespace's EntryRenderer, so BackgroundColor changes are still mirrored.
    /// Only DralevikEntry elements get zero padding and a transparent background at attach time.
    /// </summary>
    public class DralevikEntryRenderer : EntryRenderer
    {
        public DralevikEntryRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.Entry> e)
        {
            base.OnElementChanged(e);

            if (e.NewElement is DralevikEntry)
            {
                Control.SetPadding(0, 0, 0, 0);
                Control?.SetBackgroundColor(Color.Transparent);
            }
        }
    }
}
