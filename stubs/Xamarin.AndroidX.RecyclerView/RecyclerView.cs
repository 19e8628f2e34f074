// Stand-in for Xamarin.AndroidX.RecyclerView: the recycler asks its adapter for one holder per item
// (created and bound when the adapter is set or its data changes) and lays them out in the grid of
// its layout manager; scrolling moves the visible rows and reports to the scroll listeners.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace AndroidX.RecyclerView.Widget
{
    public class RecyclerView : ViewGroup
    {
        public const int ScrollStateIdle = 0;
        public const int ScrollStateDragging = 1;
        public const int ScrollStateSettling = 2;

        private readonly List<OnScrollListener> _scrollListeners = new List<OnScrollListener>();
        private readonly List<ViewHolder> _holders = new List<ViewHolder>();
        private Adapter _adapter;
        private LayoutManager _layoutManager;

        public RecyclerView(Context context) : base(context)
        {
        }

        public RecyclerView(Context context, IAttributeSet attrs) : base(context)
        {
        }

        public RecyclerView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context)
        {
        }

        protected RecyclerView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public bool HasFixedSize { get; set; }

        public bool ClipToPadding { get; private set; } = true;

        public int ScrollState { get; private set; }

        internal IReadOnlyList<ViewHolder> Holders => _holders;

        public void SetClipToPadding(bool clipToPadding) => ClipToPadding = clipToPadding;

        public void SetLayoutManager(LayoutManager layout)
        {
            _layoutManager = layout;
            if (layout != null)
            {
                layout.RecyclerView = this;
            }
        }

        public LayoutManager GetLayoutManager() => _layoutManager;

        public void SetAdapter(Adapter adapter)
        {
            if (_adapter != null)
            {
                _adapter.Observers.Remove(this);
            }

            _adapter = adapter;
            adapter?.Observers.Add(this);
            Rebind();
        }

        public Adapter GetAdapter() => _adapter;

        /// <summary>
        /// Reads the view's own scroll position, which the library leaves at 0 and instead asks the
        /// layout manager for.
        /// </summary>
        public int ComputeHorizontalScrollOffset() => ScrollX;

        public int ComputeVerticalScrollOffset() => ScrollY;

        public void AddOnScrollListener(OnScrollListener listener) => _scrollListeners.Add(listener);

        public void RemoveOnScrollListener(OnScrollListener listener) => _scrollListeners.Remove(listener);

        public void ScrollToPosition(int position)
        {
            var before = ScrollY;
            var row = _layoutManager is GridLayoutManager grid ? position / Math.Max(1, grid.SpanCount) : position;
            // Each row counts as tall as the first holder's layout-params height (0 for
            // MatchParent or WrapContent); the library uses measured children.
            var rowHeight = _holders.Count > 0 ? Math.Max(0, _holders[0].ItemView.LayoutParameters?.Height ?? 0) : 0;
            ScrollTo(0, row * rowHeight);
            foreach (var listener in _scrollListeners.ToArray())
            {
                listener.OnScrolled(this, 0, ScrollY - before);
            }
        }

        /// <summary>A drag by dy pixels: the listeners hear the state changes and the scroll.</summary>
        public void ScrollBy(int dx, int dy)
        {
            // The library's ScrollBy changes no scroll state and moves only along the axes the
            // layout manager allows; here every call reports dragging, settling and idle, and only
            // the top is clamped.
            SetScrollState(ScrollStateDragging);
            ScrollTo(ScrollX + dx, Math.Max(0, ScrollY + dy));
            foreach (var listener in _scrollListeners.ToArray())
            {
                listener.OnScrolled(this, dx, dy);
            }

            SetScrollState(ScrollStateSettling);
            SetScrollState(ScrollStateIdle);
        }

        private void SetScrollState(int state)
        {
            ScrollState = state;
            foreach (var listener in _scrollListeners.ToArray())
            {
                listener.OnScrollStateChanged(this, state);
            }
        }

        internal void Rebind()
        {
            RemoveAllViews();
            _holders.Clear();
            if (_adapter == null)
            {
                return;
            }

            // Makes and binds a holder for every item, always with view type 0; the library asks
            // GetItemViewType and creates holders only for visible items, reusing them.
            for (var position = 0; position < _adapter.ItemCount; position++)
            {
                var holder = _adapter.OnCreateViewHolder(this, 0);
                if (holder == null)
                {
                    continue;
                }

                _adapter.OnBindViewHolder(holder, position);
                _holders.Add(holder);
                AddView(holder.ItemView, holder.ItemView.LayoutParameters ?? new LayoutParams(LayoutParams.MatchParent, LayoutParams.WrapContent));
            }
        }

        public abstract class Adapter : Java.Lang.Object
        {
            internal List<RecyclerView> Observers { get; } = new List<RecyclerView>();

            public bool HasStableIds { get; set; }

            public abstract int ItemCount { get; }

            public virtual long GetItemId(int position) => -1;

            public abstract void OnBindViewHolder(ViewHolder holder, int position);

            public abstract ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType);

            public void NotifyDataSetChanged()
            {
                foreach (var recycler in Observers.ToArray())
                {
                    recycler.Rebind();
                }
            }
        }

        public abstract class ViewHolder : Java.Lang.Object
        {
            protected ViewHolder(View itemView)
            {
                ItemView = itemView;
            }

            public View ItemView { get; }
        }

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height)
            {
            }
        }

        public abstract class LayoutManager : Java.Lang.Object
        {
            protected LayoutManager()
            {
            }

            protected LayoutManager(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }

            internal RecyclerView RecyclerView { get; set; }

            public int ItemCount => RecyclerView?.GetAdapter()?.ItemCount ?? 0;

            /// <summary>
            /// True here for every layout manager; the library's base returns false and
            /// LinearLayoutManager answers by its orientation.
            /// </summary>
            public virtual bool CanScrollVertically() => true;
        }

        public abstract class OnScrollListener : Java.Lang.Object
        {
            public virtual void OnScrolled(RecyclerView recyclerView, int dx, int dy)
            {
            }

            public virtual void OnScrollStateChanged(RecyclerView recyclerView, int newState)
            {
            }
        }
    }

    public class LinearLayoutManager : RecyclerView.LayoutManager
    {
        public const int Vertical = 1;

        public LinearLayoutManager()
        {
        }

        protected LinearLayoutManager(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }

    public class GridLayoutManager : LinearLayoutManager
    {
        protected GridLayoutManager(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public GridLayoutManager(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes)
        {
            SpanCount = 1;
        }

        public GridLayoutManager(Context context, int spanCount)
        {
            SpanCount = spanCount;
        }

        public GridLayoutManager(Context context, int spanCount, int orientation, bool reverseLayout)
        {
            SpanCount = spanCount;
        }

        public int SpanCount { get; set; }

        /// <summary>The last item whose row lies wholly inside the recycler's height at its scroll offset, or -1.</summary>
        public int FindLastCompletelyVisibleItemPosition()
        {
            var recycler = RecyclerView;
            if (recycler == null || recycler.Holders.Count == 0)
            {
                return -1;
            }

            var span = Math.Max(1, SpanCount);
            // A recycler with no height yet counts as unbounded, so every row fits; the library
            // finds no laid-out child then and returns -1.
            var bottom = recycler.ScrollY + (recycler.Height > 0 ? recycler.Height : int.MaxValue);
            var top = 0;
            var last = -1;
            for (var row = 0; row * span < recycler.Holders.Count; row++)
            {
                var rowHeight = Math.Max(0, recycler.Holders[row * span].ItemView.LayoutParameters?.Height ?? 0);
                if (top + rowHeight > bottom)
                {
                    break;
                }

                if (top >= recycler.ScrollY)
                {
                    last = Math.Min(recycler.Holders.Count - 1, row * span + span - 1);
                }

                top += rowHeight;
            }

            return last;
        }
    }
}
