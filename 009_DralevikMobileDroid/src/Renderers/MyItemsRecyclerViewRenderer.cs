/*
 * Renders MyItemsCollectionView on Android as a RecyclerView with a grid whose column count is the
 * element's Span, filled with TagViewModel items through MyItemsAdapter. OnElementChanged creates
 * the native view once. SetUpNewElement then builds the layout manager, scroll listener and
 * adapter and subscribes to the element's events, and TearDownOldElement detaches and disposes
 * them again. Scroll callbacks report offsets to the element in device-independent units, pause
 * image loading during flings and request more items near the end. Changes to items, padding, span
 * and scrolling are applied live.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using AndroidX.RecyclerView.Widget;
using Java.Interop;
using Java.Lang;
using Dralevik.Mobile.Controls;
using Dralevik.Mobile.Droid.Adapters;
using Dralevik.Mobile.Droid.Platform;
using Dralevik.Mobile.ViewModels.Items;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: global::Xamarin.Forms.ExportRenderer(typeof(global::Dralevik.Mobile.Controls.MyItemsCollectionView), typeof(global::Dralevik.Mobile.Droid.Renderers.MyItemsRecyclerViewRenderer))]

namespace Dralevik.Mobile.Droid.Renderers
{
    public class MyItemsRecyclerViewRenderer : ViewRenderer<MyItemsCollectionView, ExtendedRecyclerView>
    {
        /// <summary>
        /// Number of rows from the end at which more items are requested; OnScrollStateChanged
        /// multiplies it by the span.
        /// </summary>
        private const int REMAINING_ITEMS_THRESHOLD = 3;

        /// <summary>
        /// Lets Dispose run its teardown at most once.
        /// </summary>
        private bool _disposed;

        /// <summary>
        /// These three are created together in SetUpNewElement and disposed and nulled together in
        /// TearDownOldElement.
        /// </summary>
        private MyItemsAdapter _adapter;
        private MyGridLayoutManager _layoutManager;
        private MyItemsScrollListener _scrollListener;

        public MyItemsRecyclerViewRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);

            if (e.PropertyName == MyItemsCollectionView.ItemsSourceProperty.PropertyName)
            {
                _adapter.UpdateData((IEnumerable<TagViewModel>)Element.ItemsSource);
            }
            else if (e.PropertyName == MyItemsCollectionView.ContentPaddingProperty.PropertyName)
            {
                // Converts the element's padding to pixels, using a density of 3 if the display
                // metrics can't be reached. For example, a left padding of 10 at density 2.5 gives
                // 25 pixels.
                float density = Context?.Resources?.DisplayMetrics?.Density ?? 3;
                Control.SetPadding(
                     (int)(Element.ContentPadding.Left * density),
                     (int)(Element.ContentPadding.Top * density),
                     (int)(Element.ContentPadding.Right * density),
                     (int)(Element.ContentPadding.Bottom * density));
            }
            else if (e.PropertyName == MyItemsCollectionView.SpanProperty.PropertyName)
            {
                // A new manager is needed because the span is set when it is constructed. It
                // starts with scrolling enabled, so the element's IsScrollingEnabled is reapplied
                // after it is attached.
                MyGridLayoutManager gridLayoutManager = new MyGridLayoutManager(Context, Element.Span, GridLayoutManager.Vertical, false);
                Control.SetLayoutManager(gridLayoutManager);
                EnableScrolling(Element.IsScrollingEnabled);
                _adapter.SetSpan(Element.Span);
            }
            else if (e.PropertyName == MyItemsCollectionView.IsScrollingEnabledProperty.PropertyName)
            {
                MyItemsCollectionView itemsLayout = Element;

                if (itemsLayout != null)
                {
                    EnableScrolling(itemsLayout.IsScrollingEnabled);
                }
            }
        }

        protected override void OnElementChanged(ElementChangedEventArgs<MyItemsCollectionView> e)
        {
            base.OnElementChanged(e);

            // The native RecyclerView is created only on the first element change and is reused
            // for later elements.
            if (Control == null)
            {
                ExtendedRecyclerView recyclerView = new ExtendedRecyclerView(Context)
                {
                    HasFixedSize = true,
                    VerticalScrollBarEnabled = false,
                    HorizontalScrollBarEnabled = false
                };
                // With clipping to padding off, items scroll through the padded area instead of
                // being cut off at its edge.
                recyclerView.SetClipToPadding(false);

                SetNativeControl(recyclerView);
            }

            // The old element is torn down before the new one is set up, because both use the same
            // adapter, layout manager and listener fields.
            if (e.OldElement != null)
            {
                TearDownOldElement(e.OldElement);
            }

            if (e.NewElement != null)
            {
                SetUpNewElement(e.NewElement);
            }
        }

        private void OnItemsSourceCollectionChanged(object sender, EventArgs e)
        {
            _adapter.UpdateData((IEnumerable<TagViewModel>)Element.ItemsSource);
        }

        private void OnScrollStateChanged()
        {
            // Ensures fast scroll-up doesn't load images too (only load those visible).
            // Also prevents slow loading on fast scroll changes.
            if (Control.ScrollState == RecyclerView.ScrollStateSettling)
            {
                _adapter.PauseImageLoading();
            }
            else
            {
                _adapter.ResumeImageLoading();
            }

            // With a span of 2 and 40 items the limit is 40 - 3 * 2 = 34, so more items are
            // requested once item 34 or later is fully visible. On an empty list the limit is -6
            // and the finder returns -1 (no position), so OnLoadMore is called then too. The check
            // runs on every scroll state change, so near the end it can call OnLoadMore more than
            // once.
            var layoutManager = (GridLayoutManager)Control.GetLayoutManager();

            bool isNearEndOfScroll = layoutManager.FindLastCompletelyVisibleItemPosition() >= (layoutManager.ItemCount - (REMAINING_ITEMS_THRESHOLD * layoutManager.SpanCount));

            if (isNearEndOfScroll)
            {
                Element?.OnLoadMore();
            }
        }

        /// <summary>
        /// Receives absolute pixel offsets and divides them by density before passing them to the
        /// element. For example, a vertical offset of 300 at density 3 is reported as 100.
        /// </summary>
        private void OnScrolled(int x, int y)
        {
            float density = Context?.Resources?.DisplayMetrics?.Density ?? 3;

            Element?.OnScrolled(new ItemsViewScrolledEventArgs
            {
                HorizontalOffset = x / density,
                VerticalOffset = y / density
            });
        }

        /// <summary>
        /// Always jumps to the first item; the int argument is not used.
        /// </summary>
        private void OnScrollToMethodCalled(object sender, int y)
        {
            Control.ScrollToPosition(0);
        }

        private void SetUpNewElement(MyItemsCollectionView newElement)
        {
            if (newElement == null)
            {
                return;
            }

            float density = Context?.Resources?.DisplayMetrics?.Density ?? 3;

            Control.SetPadding(
                (int)(newElement.ContentPadding.Left * density),
                (int)(newElement.ContentPadding.Top * density),
                (int)(newElement.ContentPadding.Right * density),
                (int)(newElement.ContentPadding.Bottom * density));

            // The layout manager must be attached before EnableScrolling, because that method
            // reads it back from the control.
            _layoutManager = new MyGridLayoutManager(Context, newElement.Span, GridLayoutManager.Vertical, false);
            Control.SetLayoutManager(_layoutManager);
            EnableScrolling(newElement.IsScrollingEnabled);

            _scrollListener = new MyItemsScrollListener(OnScrolled, OnScrollStateChanged);
            Control.AddOnScrollListener(_scrollListener);

            _adapter = new MyItemsAdapter(newElement);
            Control.SetAdapter(_adapter);
            // ItemsSource is cast to IEnumerable<TagViewModel>, so a source of any other item type
            // makes this cast throw.
            _adapter.UpdateData((IEnumerable<TagViewModel>)newElement.ItemsSource);

            newElement.ScrollToMethodCalled += OnScrollToMethodCalled;
            newElement.ItemsSourceCollectionChanged += OnItemsSourceCollectionChanged;
        }

        private void TearDownOldElement(MyItemsCollectionView oldElement)
        {
            if (oldElement == null)
            {
                return;
            }

            // The control is detached from these objects before their Dispose calls, so it no
            // longer holds a disposed layout manager, listener or adapter.
            oldElement.ScrollToMethodCalled -= OnScrollToMethodCalled;
            oldElement.ItemsSourceCollectionChanged -= OnItemsSourceCollectionChanged;

            Control?.SetLayoutManager(null);
            Control?.RemoveOnScrollListener(_scrollListener);
            Control?.SetAdapter(null);

            _scrollListener.Dispose();
            _layoutManager.Dispose();
            _adapter.Dispose();

            _scrollListener = null;
            _layoutManager = null;
            _adapter = null;
        }

        /// <summary>
        /// Only affects a MyGridLayoutManager; with any other layout manager, or none, nothing
        /// happens.
        /// </summary>
        private void EnableScrolling(bool enabled)
        {
            if (Control.GetLayoutManager() is MyGridLayoutManager grid)
            {
                grid.IsScrollEnabled = enabled;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (_disposed)
            {
                return;
            }

            _disposed = true;

            // Teardown runs only on explicit disposal with an element attached; the base Dispose
            // runs in every case.
            if (disposing && Element != null)
            {
                TearDownOldElement(Element);
            }

            base.Dispose(disposing);
        }

        #region Helper Classes

        private class MyGridLayoutManager : GridLayoutManager
        {
            public bool IsScrollEnabled = true;

            /// <summary>
            /// This handle constructor lets the Xamarin.Android runtime wrap an existing Java
            /// instance in a managed object.
            /// </summary>
            protected MyGridLayoutManager(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }

            public MyGridLayoutManager(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes)
                : base(context, attrs, defStyleAttr, defStyleRes)
            {
            }

            public MyGridLayoutManager(Context context, int spanCount) : base(context, spanCount)
            {
            }

            public MyGridLayoutManager(Context context, int spanCount, int orientation, bool reverseLayout)
                : base(context, spanCount, orientation, reverseLayout)
            {
            }

            public override bool CanScrollVertically()
            {
                // Returning false blocks vertical scrolling; when scrolling is enabled, the base
                // decision still applies.
                return IsScrollEnabled && base.CanScrollVertically();
            }
        }

        private class MyItemsScrollListener : RecyclerView.OnScrollListener
        {
            private Action<int, int> _onScrolled;

            private Action _onScrollStateChanged;

            public MyItemsScrollListener(Action<int, int> onScrolled, Action onScrollStateChanged) : base()
            {
                _onScrolled = onScrolled;
                _onScrollStateChanged = onScrollStateChanged;
            }

            public override void OnScrolled(RecyclerView recyclerView, int dx, int dy)
            {
                base.OnScrolled(recyclerView, dx, dy);

                // Passes the view's total scroll offsets, not the dx and dy changes of this event.
                _onScrolled?.Invoke(recyclerView.ComputeHorizontalScrollOffset(), recyclerView.ComputeVerticalScrollOffset());
            }

            public override void OnScrollStateChanged(RecyclerView recyclerView, int newState)
            {
                base.OnScrollStateChanged(recyclerView, newState);

                // The new state is not passed on; the renderer callback reads Control.ScrollState
                // itself.
                _onScrollStateChanged?.Invoke();
            }
        }

        #endregion Helper Classes
    }
}
