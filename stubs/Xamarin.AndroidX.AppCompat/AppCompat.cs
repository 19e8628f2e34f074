// Stand-in for Xamarin.AndroidX.AppCompat: the AppCompat activity base and the app-wide night mode.
using System;
using Android.Runtime;

namespace AndroidX.AppCompat.App
{
    public class AppCompatActivity : AndroidX.Fragment.App.FragmentActivity
    {
        public AppCompatActivity()
        {
        }

        protected AppCompatActivity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }

    public abstract class AppCompatDelegate : Java.Lang.Object
    {
        public const int ModeNightFollowSystem = -1;
        public const int ModeNightNo = 1;
        public const int ModeNightYes = 2;

        /// <summary>
        /// Only stored here; AppCompat also applies a change to running activities.
        /// </summary>
        public static int DefaultNightMode { get; set; } = ModeNightFollowSystem;
    }
}
