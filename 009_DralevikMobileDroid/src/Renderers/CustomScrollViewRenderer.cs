/*
 * Renderer for CustomScrollView that stops touch scrolling while the element's IsEnabledScrolling
 * is false, by refusing both to intercept touches from children and to handle touches itself.
 */
using Android.Content;
using Android.Views;
using Dralevik.Mobile.Controls;
using Xamarin.Forms.Platform.Android;

[assembly: global::Xamarin.Forms.ExportRenderer(typeof(global::Dralevik.Mobile.Controls.CustomScrollView), typeof(global::Dralevik.Mobile.Droid.Renderers.CustomScrollViewRenderer))]

namespace Dralevik.Mobile.Droid.Renderers
{
    public class CustomScrollViewRenderer : ScrollViewRenderer
    {
        public CustomScrollView Control => Element as CustomScrollView;

        public CustomScrollViewRenderer(Context context) : base(context) { }

        public override bool OnInterceptTouchEvent(MotionEvent ev)
        {
            // When scrolling is off, the && short-circuits before the base call, so child views
            // keep receiving the gesture.
            return Control.IsEnabledScrolling && base.OnInterceptTouchEvent(ev);
        }

        public override bool OnTouchEvent(MotionEvent ev)
        {
            return Control.IsEnabledScrolling && base.OnTouchEvent(ev);
        }
    }
}
