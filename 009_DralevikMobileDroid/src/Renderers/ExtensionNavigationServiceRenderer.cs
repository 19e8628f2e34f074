/*
 * Registers ExtensionNavigationService with the adaptive keyboard base renderer. It gets
 * keyboard-driven bottom padding and adds nothing else.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Xamarin.Forms.Platform.Android;
using ExtensionNavigationService = Dralevik.Mobile.Pages.Native.TormeTor.ExtensionNavigationService;
using Color = Android.Graphics.Color;
using Dralevik.Mobile.Services;

[assembly: global::Xamarin.Forms.ExportRenderer(typeof(global::Dralevik.Mobile.Pages.Native.TormeTor.ExtensionNavigationService), typeof(global::Dralevik.Mobile.Droid.Renderers.ExtensionNavigationServiceRenderer))]

namespace Dralevik.Mobile.Droid.Renderers
{
    public class ExtensionNavigationServiceRenderer : BaseExtensionAdaptiveKeyboardViewRenderer<ExtensionNavigationService>
    {
        /// <summary>
        /// The base casts this context to an Activity and attaches the layout listener during
        /// construction.
        /// </summary>
        public ExtensionNavigationServiceRenderer(Context context) : base(context)
        {
        }
    }
}
