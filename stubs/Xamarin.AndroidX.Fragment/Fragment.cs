// Stand-in for Xamarin.AndroidX.Fragment: a fragment activity owns a fragment manager; showing a
// dialog fragment builds its view (OnCreateView) into a dialog and marks it added until dismissed.
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace AndroidX.Fragment.App
{
    public class Fragment : Java.Lang.Object
    {
        public bool IsAdded { get; internal set; }

        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;
    }

    public class DialogFragment : Fragment
    {
        public Dialog Dialog { get; private set; }

        public bool Cancelable { get; set; } = true;

        public View View { get; private set; }

        /// <summary>
        /// The built view is not set as the dialog's content, and Cancelable and the tag are
        /// ignored; the library commits a transaction and shows the view inside the dialog.
        /// </summary>
        public void Show(FragmentManager manager, string tag)
        {
            Dialog = new Dialog(manager.Activity);
            IsAdded = true;
            View = OnCreateView(LayoutInflater.From(manager.Activity), null, null);
            Dialog.Show();
        }

        public void Dismiss()
        {
            Dialog?.Dismiss();
            IsAdded = false;
        }
    }

    public class FragmentManager : Java.Lang.Object
    {
        internal FragmentManager(Activity activity)
        {
            Activity = activity;
        }

        internal Activity Activity { get; }

        public FragmentTransaction BeginTransaction() => new FragmentTransaction();
    }

    public class FragmentTransaction : Java.Lang.Object
    {
    }

    public class FragmentActivity : Activity
    {
        private FragmentManager _supportFragmentManager;

        public FragmentActivity()
        {
        }

        protected FragmentActivity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public FragmentManager SupportFragmentManager => _supportFragmentManager ?? (_supportFragmentManager = new FragmentManager(this));
    }
}
