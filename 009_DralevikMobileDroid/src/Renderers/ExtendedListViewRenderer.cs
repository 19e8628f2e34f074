/*
 * Adjusts each Xamarin.Forms ListView on Android so that pull-to-refresh starts idle with its
 * spinner image hidden and the selector and cache hint are transparent. Clicks are forwarded to
 * the control's original item-click listener, and then the clicked row's background is cleared.
 * That listener is captured in OnElementChanged and released in Dispose.
 */
using Android.Content;
using Android.Graphics;
using AndroidX.SwipeRefreshLayout.Widget;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using static Android.Widget.AdapterView;

[assembly: global::Xamarin.Forms.ExportRenderer(typeof(global::Xamarin.Forms.ListView), typeof(global::Dralevik.Mobile.Droid.Renderers.ExtendedListViewRenderer))]

namespace Dralevik.Mobile.Droid.Renderers
{
    public class ExtendedListViewRenderer : Xamarin.Forms.Platform.Android.ListViewRenderer
    {
        private IOnItemClickListener _listener;

        public ExtendedListViewRenderer(Context context) : base(context)
        {
        }

        protected override SwipeRefreshLayout CreateNativePullToRefresh(Context context)
        {
            SwipeRefreshLayout refresher = base.CreateNativePullToRefresh(context);
            refresher.Refreshing = false;

            return refresher;
        }

        protected override void OnElementChanged(ElementChangedEventArgs<ListView> e)
        {
            base.OnElementChanged(e);

            if (Control != null)
            {
                // The listener is saved before ItemClick is subscribed so that OnItemClick can
                // still pass each click on to it.
                _listener = Control.OnItemClickListener;
                Control.ItemClick += OnItemClick;

                if (Control.Parent is SwipeRefreshLayout refreshLayout)
                {
                    if (refreshLayout.GetChildAt(0) is Android.Widget.ImageView imgView)
                    {
                        imgView.Alpha = 0f;
                    }
                }

                // A transparent selector and cache hint stop the list from drawing its own
                // highlight on pressed rows or while it scrolls.
                Control.SetSelector(Android.Resource.Color.Transparent);
                Control.CacheColorHint = Android.Graphics.Color.Transparent;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Control.ItemClick -= OnItemClick;
                _listener = null;
            }

            base.Dispose(disposing);
        }

        private void OnItemClick(object sender, ItemClickEventArgs e)
        {
            _listener.OnItemClick(e.Parent, e.View, e.Position, e.Id);
            // Runs after forwarding, so the row stays transparent once the click has been handled.
            e.View.SetBackgroundColor(Android.Graphics.Color.Transparent);
        }
    }
}
