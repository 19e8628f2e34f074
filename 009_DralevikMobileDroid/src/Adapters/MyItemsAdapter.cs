/*
 * Feeds a RecyclerView with TagViewModel items, each shown by a Xamarin.Forms TagView hosted
 * through an Android renderer. Callers push new lists with UpdateData and change the column count
 * with SetSpan, and both post NotifyDataSetChanged to the main thread. OnCreateViewHolder builds
 * and sizes one renderer per holder and records every created view on the owning
 * MyItemsCollectionView, while OnBindViewHolder swaps the BindingContext. A shared pause flag
 * stops image loading during binds, and ResumeImageLoading forces a full rebind to turn it back
 * on.
 */
using System.Collections.Generic;
using System.Linq;
using AndroidX.RecyclerView.Widget;
using Dralevik.Mobile.Controls;
using Dralevik.Mobile.ViewModels.Items;
using Dralevik.Mobile.Views;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Android.Views;
using FormsPlatform = Xamarin.Forms.Platform.Android.Platform;

namespace Dralevik.Mobile.Droid.Adapters
{
    public class MyItemsAdapter : RecyclerView.Adapter
    {
        private List<TagViewModel> _tags;
        /// <summary>
        /// Column count, read only when a holder is created, where it divides the parent width.
        /// </summary>
        private int _span = 1;
        private readonly List<Element> _tagViews = new List<Element>();
        private MyItemsCollectionView _collectionView;
        private bool _imageLoadingPaused;

        public MyItemsAdapter(MyItemsCollectionView collectionView)
        {
            _tags = new List<TagViewModel>();
            _span = collectionView.Span;

            _collectionView = collectionView;

            // Stable ids come from TagViewModel.Id through GetItemId, so ids should be unique
            // across the list.
            HasStableIds = true;
        }

        public void UpdateData(IEnumerable<TagViewModel> tags)
        {
            if (tags != null)
            {
	            // The sequence is read here, on the caller's thread, before the post.
	            var newTags = tags.ToList();

	            // The list may be handed over from a background thread, so the swap and refresh are
	            // posted to the main thread; a null list keeps the old items.
	            MainThread.BeginInvokeOnMainThread(() =>
	            {
		            _tags = newTags;
		            NotifyDataSetChanged();
	            });
            }
        }

        public void SetSpan(int span)
        {
	        _span = span;

	        MainThread.BeginInvokeOnMainThread(NotifyDataSetChanged);
        }

        public void ResumeImageLoading()
        {
	        if (_imageLoadingPaused)
	        {
                _imageLoadingPaused = false;

                MainThread.BeginInvokeOnMainThread(NotifyDataSetChanged);

            }
        }

        public void PauseImageLoading()
        {
	        if (!_imageLoadingPaused)
            {
                // Only the flag changes here, so views that are already bound keep loading until
                // their next bind.
                _imageLoadingPaused = true;
	        }
        }

        public override long GetItemId(int position)
        {
            return _tags[position].Id;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
	        if (holder is MyItemsViewHolder tagViewHolder)
	        {
		        ((TagView)tagViewHolder.Renderer.Element).SetImageLoadingEnabled(!_imageLoadingPaused);
		        tagViewHolder.Renderer.Element.BindingContext = _tags[position];
	        }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup viewGroup, int viewType)
        {
            if (viewGroup?.Context != null)
            {
	            var tagView = new TagView
	            {
		            IsSmallView = true
	            };

	            // Density converts dp to px, and 3 is used when the display metrics are
	            // unavailable.
	            var scale = viewGroup.Context.Resources?.DisplayMetrics?.Density ?? 3;

                const int heightBase = 330;
                var height = (int)(heightBase * scale);
                const int xMargin = 10;
                const int bottomMargin = 15;

                var itemRenderer = FormsPlatform.CreateRendererWithContext(tagView, viewGroup.Context);
                itemRenderer.Tracker.UpdateLayout();
                // A width of -1 means match-parent. At density 3 the 330 dp height becomes 990 px,
                // and the margins become 30, 0, 30 and 45 px.
                var lp = new RecyclerView.LayoutParams(-1, height);
                lp.SetMargins((int)(xMargin * scale), 0, (int)(xMargin * scale), (int)(bottomMargin * scale));
                itemRenderer.View.LayoutParameters = lp;

                // Width is in Forms units: a 1080 px parent with span 2 at density 3 gives
                // 1080/2/3 - 20 = 160.
                tagView.Layout(new Rectangle(0, 0, ((viewGroup.Width) / _span) / scale - xMargin * 2, heightBase));
                itemRenderer.View.Layout(0, 0, (int)tagView.Width, (int)tagView.Height);

                FormsPlatform.SetRenderer(tagView, itemRenderer);

                _tagViews.Add(tagView);
                // The whole accumulated list is assigned again on every creation.
                _collectionView.CustomChildrens = _tagViews;

                return new MyItemsViewHolder(itemRenderer);
            }

            return null;
        }

        public override int ItemCount => _tags?.Count ?? 0;
    }
}
