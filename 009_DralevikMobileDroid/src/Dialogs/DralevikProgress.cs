/*
 * Shows a progress indicator as a dialog fragment: a transparent, untitled, non-cancelable dialog
 * whose content is the progress_placeholder layout centered in a FrameLayout.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;

namespace Dralevik.Mobile.Droid.Dialogs
{
    public class DralevikProgress : AndroidX.Fragment.App.DialogFragment
    {
        private readonly Activity _activity;

        /// <summary>
        /// Android recreates fragments through a public no-argument constructor, which leaves
        /// _activity null.
        /// </summary>
        public DralevikProgress()
        {
        }

        public DralevikProgress(Activity activity)
        {
            _activity = activity;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            Dialog.Window.RequestFeature(WindowFeatures.NoTitle);
            Cancelable = false;
            Dialog.Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));
            // The view is inflated with no parent, so its layout params are set by hand and the
            // FrameLayout centers it. The FrameLayout's context falls back to the inflater's when
            // _activity is null.
            var view = inflater.Inflate(Resource.Layout.progress_placeholder, null);
            view.LayoutParameters = new FrameLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent) { Gravity = GravityFlags.Center };
            var layout = new FrameLayout(_activity ?? inflater.Context);
            layout.AddView(view);
            return layout;
        }
    }
}
