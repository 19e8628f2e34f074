// Stand-in for Xamarin.AndroidX.SwipeRefreshLayout: a frame holding its spinner image and the content.
using Android.Content;

namespace AndroidX.SwipeRefreshLayout.Widget
{
    public class SwipeRefreshLayout : Android.Views.ViewGroup
    {
        public SwipeRefreshLayout(Context context) : base(context)
        {
            AddView(new Android.Widget.ImageView(context));
        }

        public bool Refreshing { get; set; }
    }
}
