/*
 * A RecyclerView subclass that adds no behavior of its own and only forwards the standard
 * constructors to the base class.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using AndroidX.RecyclerView.Widget;

namespace Dralevik.Mobile.Droid.Platform
{
    public class ExtendedRecyclerView : RecyclerView
    {
        /// <summary>
        /// Used by the Xamarin runtime to wrap an existing Java instance in a managed peer.
        /// </summary>
        protected ExtendedRecyclerView(System.IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public ExtendedRecyclerView(Context context) : base(context)
        {

        }

        public ExtendedRecyclerView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public ExtendedRecyclerView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }
    }
}
