/*
 * Replaces the renderer for every NavigationPage so that push, pop and pop-to-root always run
 * without animation, whatever animated value the caller passes. All other navigation behavior is
 * left to the AppCompat base renderer.
 */
using Android.Content;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android.AppCompat;

[assembly: global::Xamarin.Forms.ExportRenderer(typeof(global::Xamarin.Forms.NavigationPage), typeof(global::Dralevik.Mobile.Droid.Renderers.CustomNavigationPageRenderer))]

namespace Dralevik.Mobile.Droid.Renderers
{
    /// <summary>
    /// Custom navigation page renderer.
    /// </summary>
    public class CustomNavigationPageRenderer : NavigationPageRenderer
    {
        public CustomNavigationPageRenderer(Context context) : base(context)
        {
        }

        /// <summary>
        /// The animated argument is dropped here and in both pop overrides; false is always passed
        /// to the base.
        /// </summary>
        protected override Task<bool> OnPushAsync(Page view, bool animated)
        {
            return base.OnPushAsync(view, false);
        }

        protected override Task<bool> OnPopToRootAsync(Page page, bool animated)
        {
            return base.OnPopToRootAsync(page, false);
        }

        protected override Task<bool> OnPopViewAsync(Page page, bool animated)
        {
            return base.OnPopViewAsync(page, false);
        }
    }
}
