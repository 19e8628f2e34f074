/*
 * Registers EditTagSavingBottomSheet with the adaptive keyboard base renderer. Its bottom padding
 * then follows the soft keyboard with no behaviour of its own.
 */
using Android.App;
using Android.Content;
using Android.Views;
using Dralevik.Mobile.Droid.Renderers;
using Dralevik.Mobile.Pages.Native;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using EditTagSavingBottomSheet = Dralevik.Mobile.Pages.Native.EditTagSavingBottomSheet;

[assembly: global::Xamarin.Forms.ExportRenderer(typeof(global::Dralevik.Mobile.Pages.Native.EditTagSavingBottomSheet), typeof(global::Dralevik.Mobile.Droid.Renderers.EditTagSavingBottomSheetRenderer))]

namespace Dralevik.Mobile.Droid.Renderers
{
    public class EditTagSavingBottomSheetRenderer : BaseExtensionAdaptiveKeyboardViewRenderer<EditTagSavingBottomSheet>
    {
        /// <summary>
        /// The base casts this context to an Activity and attaches the layout listener during
        /// construction.
        /// </summary>
        public EditTagSavingBottomSheetRenderer(Context context) : base(context)
        {
        }
    }
}
