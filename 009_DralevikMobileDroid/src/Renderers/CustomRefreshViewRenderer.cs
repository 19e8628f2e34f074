/*
 * Hides the pull-to-refresh indicator of each Xamarin.Forms RefreshView on Android by making the
 * renderer's first child transparent, if that child is an ImageView, every time an element is
 * attached.
 */
using Android.Content;
using Android.Widget;
using Xamarin.Forms.Platform.Android;

[assembly: global::Xamarin.Forms.ExportRenderer(typeof(global::Xamarin.Forms.RefreshView), typeof(global::Dralevik.Mobile.Droid.Renderers.CustomRefreshViewRenderer))]

namespace Dralevik.Mobile.Droid.Renderers
{
    public class CustomRefreshViewRenderer : RefreshViewRenderer
    {
        public CustomRefreshViewRenderer(Context context) : base(context)
        {
            ElementChanged += OnElementChanged;
        }

        private void OnElementChanged(object sender, VisualElementChangedEventArgs e)
        {
            if (sender is RefreshViewRenderer renderer)
            {
                if (renderer.GetChildAt(0) is Android.Widget.ImageView imgView)
                {
                    // Alpha 0 keeps the view in its layout but draws nothing.
                    imgView.Alpha = 0f;
                }
            }
        }
    }
}
