// Stand-in for Mono.Android's Android.Views: a view tree that keeps its children, layout
// parameters, padding, size and listeners; windows, insets and the window manager describe one
// 1080x2340 px phone screen (density 2.75) with a 66 px status bar and a 132 px navigation bar.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;

namespace Android.Views
{
    public class View : Java.Lang.Object
    {
        private bool _focused;

        public View(Context context)
        {
            Context = context;
        }

        protected View(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public Context Context { get; private set; }

        public int Id { get; set; } = -1;

        public ViewGroup.LayoutParams LayoutParameters { get; set; }

        public IViewParent Parent { get; internal set; }

        public View RootView
        {
            get
            {
                View view = this;
                while (view.Parent is View parent)
                {
                    view = parent;
                }

                return view;
            }
        }

        public int Left { get; private set; }

        public int Top { get; private set; }

        public int Width { get; private set; }

        public int Height { get; private set; }

        public int PaddingLeft { get; private set; }

        public int PaddingTop { get; private set; }

        public int PaddingRight { get; private set; }

        public int PaddingBottom { get; private set; }

        public Drawable Background { get; set; }

        public bool ClipToOutline { get; set; }

        public float Elevation { get; set; }

        public ViewOutlineProvider OutlineProvider { get; set; }

        public float Alpha { get; set; } = 1;

        public OverScrollMode OverScrollMode { get; set; }

        public bool VerticalScrollBarEnabled { get; set; } = true;

        public bool HorizontalScrollBarEnabled { get; set; } = true;

        public StatusBarVisibility SystemUiVisibility { get; set; }

        public bool Clickable { get; set; }

        public bool LongClickable { get; set; }

        public int ScrollX { get; private set; }

        public int ScrollY { get; private set; }

        public ViewTreeObserver ViewTreeObserver => RootView.Observer;

        /// <summary>
        /// Any view with a parent gets the screen's insets, whether or not it sits in a window;
        /// Android gives null for a view that isn't attached to one.
        /// </summary>
        public WindowInsets RootWindowInsets => Parent != null || this is DecorView ? WindowInsets.Screen : null;

        public IBinder WindowToken => RootView is DecorView decor ? decor.Token : null;

        internal IOnClickListener ClickListener { get; private set; }

        internal IOnLongClickListener LongClickListener { get; private set; }

        private ViewTreeObserver _observer;

        private ViewTreeObserver Observer => _observer ?? (_observer = new ViewTreeObserver());

        public void SetPadding(int left, int top, int right, int bottom)
        {
            PaddingLeft = left;
            PaddingTop = top;
            PaddingRight = right;
            PaddingBottom = bottom;
            RequestLayout();
        }

        public virtual void SetBackground(Drawable background) => Background = background;

        public virtual void SetBackgroundColor(Color color) => Background = new ColorDrawable(color);

        public void Layout(int l, int t, int r, int b)
        {
            var changed = l != Left || t != Top || r - l != Width || b - t != Height;
            Left = l;
            Top = t;
            Width = r - l;
            Height = b - t;
            OnLayout(changed, l, t, r, b);
            if (changed)
            {
                // The root's observer fires for each view whose bounds changed; Android fires
                // global layout once after a whole layout pass.
                RootView.Observer.RaiseGlobalLayout(this);
            }
        }

        protected virtual void OnLayout(bool changed, int left, int top, int right, int bottom)
        {
        }

        /// <summary>
        /// Does nothing here, so no layout pass follows; Android schedules one, while here sizes
        /// change only through Layout or a group's AddView.
        /// </summary>
        public virtual void RequestLayout()
        {
        }

        /// <summary>
        /// Work is queued on the main looper at once; Android queues a detached view's work until
        /// the view is attached.
        /// </summary>
        public bool Post(Action action) => new Android.OS.Handler(Android.OS.Looper.MainLooper).Post(action);

        /// <summary>
        /// Always succeeds and leaves other views' focus set, so FindFocus returns the first
        /// focused view in child order; Android returns false for a view that can't take focus.
        /// </summary>
        public bool RequestFocus()
        {
            _focused = true;
            return true;
        }

        public void ClearFocus() => _focused = false;

        internal View FindFocus()
        {
            if (_focused)
            {
                return this;
            }

            if (this is ViewGroup group)
            {
                foreach (var child in group.Children)
                {
                    var focused = child.FindFocus();
                    if (focused != null)
                    {
                        return focused;
                    }
                }
            }

            return null;
        }

        public virtual View FindViewById(int id)
        {
            if (Id == id)
            {
                return this;
            }

            if (this is ViewGroup group)
            {
                foreach (var child in group.Children)
                {
                    var found = child.FindViewById(id);
                    if (found != null)
                    {
                        return found;
                    }
                }
            }

            return null;
        }

        public T FindViewById<T>(int id)
            where T : View
        {
            return (T)FindViewById(id);
        }

        public void GetLocationOnScreen(int[] location)
        {
            var x = Left;
            var y = Top;
            for (var parent = Parent as View; parent != null; parent = parent.Parent as View)
            {
                x += parent.Left - parent.ScrollX;
                y += parent.Top - parent.ScrollY;
            }

            location[0] = x;
            location[1] = y;
        }

        /// <summary>The part of the screen the window shows: all of it below the status bar and above the navigation bar.</summary>
        public void GetWindowVisibleDisplayFrame(Rect outRect)
        {
            outRect.Set(0, WindowInsets.StatusBarHeight, WindowManager.ScreenWidth, WindowManager.ScreenHeight - WindowInsets.NavigationBarHeight);
        }

        public virtual void ScrollTo(int x, int y)
        {
            ScrollX = x;
            ScrollY = y;
        }

        public void SetOnClickListener(IOnClickListener listener)
        {
            ClickListener = listener;
            Clickable = listener != null || Clickable;
        }

        public void SetOnLongClickListener(IOnLongClickListener listener)
        {
            LongClickListener = listener;
            LongClickable = listener != null || LongClickable;
        }

        public bool PerformClick()
        {
            ClickListener?.OnClick(this);
            return ClickListener != null;
        }

        public virtual bool OnTouchEvent(MotionEvent e) => false;

        public interface IOnClickListener : IJavaObject
        {
            void OnClick(View v);
        }

        public interface IOnLongClickListener : IJavaObject
        {
            bool OnLongClick(View v);
        }
    }

    public interface IViewParent : IJavaObject
    {
    }

    public interface IBinder : IJavaObject
    {
    }

    public class ViewGroup : View, IViewParent
    {
        private readonly List<View> _children = new List<View>();

        public ViewGroup(Context context) : base(context)
        {
        }

        protected ViewGroup(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        internal IReadOnlyList<View> Children => _children;

        public int ChildCount => _children.Count;

        public virtual void AddView(View child)
        {
            // A child without parameters gets match-parent both ways; Android's base ViewGroup
            // defaults to wrap-content both ways.
            AddView(child, child.LayoutParameters ?? new LayoutParams(LayoutParams.MatchParent, LayoutParams.MatchParent));
        }

        public virtual void AddView(View child, LayoutParams layoutParams)
        {
            if (child.Parent is ViewGroup oldParent)
            {
                throw new Java.Lang.IllegalStateException("The specified child already has a parent. You must call removeView() on the child's parent first.");
            }

            child.LayoutParameters = layoutParams;
            child.Parent = this;
            _children.Add(child);
            // A sized group lays the child out at once at its top-left: in a 1080x2340 group,
            // match-parent width and wrap-content (-2) height give 1080x0. Margins and gravity are
            // not applied; Android sizes children in its next measure and layout pass.
            if (Width > 0 && Height > 0)
            {
                child.Layout(0, 0, layoutParams.Width == LayoutParams.MatchParent ? Width : Math.Max(0, layoutParams.Width), layoutParams.Height == LayoutParams.MatchParent ? Height : Math.Max(0, layoutParams.Height));
            }

            RequestLayout();
        }

        public virtual void RemoveView(View view)
        {
            if (_children.Remove(view))
            {
                view.Parent = null;
                RequestLayout();
            }
        }

        public virtual void RemoveAllViews()
        {
            foreach (var child in _children)
            {
                child.Parent = null;
            }

            _children.Clear();
        }

        public View GetChildAt(int index) => index >= 0 && index < _children.Count ? _children[index] : null;

        public virtual bool OnInterceptTouchEvent(MotionEvent ev) => false;

        public class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1;
            public const int WrapContent = -2;

            public LayoutParams(int width, int height)
            {
                Width = width;
                Height = height;
            }

            public int Width { get; set; }

            public int Height { get; set; }
        }

        public class MarginLayoutParams : LayoutParams
        {
            public MarginLayoutParams(int width, int height) : base(width, height)
            {
            }

            public int LeftMargin { get; set; }

            public int TopMargin { get; set; }

            public int RightMargin { get; set; }

            public int BottomMargin { get; set; }

            public void SetMargins(int left, int top, int right, int bottom)
            {
                LeftMargin = left;
                TopMargin = top;
                RightMargin = right;
                BottomMargin = bottom;
            }
        }
    }

    /// <summary>The top view of a window: the full screen, holding the android.R.id.content frame.</summary>
    internal sealed class DecorView : Android.Widget.FrameLayout
    {
        public DecorView(Context context) : base(context)
        {
            var content = new Android.Widget.FrameLayout(context) { Id = Android.Resource.Id.Content };
            Layout(0, 0, WindowManager.ScreenWidth, WindowManager.ScreenHeight);
            AddView(content);
        }

        public IBinder Token { get; } = new WindowTokenBinder();

        private sealed class WindowTokenBinder : Java.Lang.Object, IBinder
        {
        }
    }

    public sealed class ViewTreeObserver : Java.Lang.Object
    {
        public event EventHandler GlobalLayout;

        /// <summary>Each root view keeps its one observer for good, so none is ever merged away.</summary>
        public bool IsAlive => true;

        internal void RaiseGlobalLayout(View source) => GlobalLayout?.Invoke(source, EventArgs.Empty);
    }

    public abstract class ViewOutlineProvider : Java.Lang.Object
    {
        public static ViewOutlineProvider Background { get; } = new BackgroundOutlineProvider();

        public abstract void GetOutline(View view, Outline outline);

        private sealed class BackgroundOutlineProvider : ViewOutlineProvider
        {
            /// <summary>
            /// Leaves the outline as it is; Android's background provider copies the outline of the
            /// view's background drawable.
            /// </summary>
            public override void GetOutline(View view, Outline outline)
            {
            }
        }
    }

    public sealed class MotionEvent : Java.Lang.Object
    {
        public MotionEvent(MotionEventActions action, float x, float y)
        {
            Action = action;
            RawX = x;
            RawY = y;
        }

        public MotionEventActions Action { get; }

        public float RawX { get; }

        public float RawY { get; }
    }

    public enum MotionEventActions
    {
        Down = 0,
        Up = 1,
        Move = 2,
        Cancel = 3,
    }

    public enum OverScrollMode
    {
        Always = 0,
        IfContentScrolls = 1,
        Never = 2,
    }

    [Flags]
    public enum StatusBarVisibility
    {
        Visible = 0,
    }

    [Flags]
    public enum SystemUiFlags
    {
        Visible = 0,
        LightStatusBar = 8192,
    }

    [Flags]
    public enum GravityFlags
    {
        NoGravity = 0,
        Center = 17,
        Fill = 119,
    }

    [Flags]
    public enum SoftInput
    {
        StateAlwaysVisible = 5,
        AdjustResize = 16,
        AdjustNothing = 48,
    }

    [Flags]
    public enum WindowManagerFlags
    {
        TranslucentStatus = 67108864,
        DrawsSystemBarBackgrounds = -2147483648,
    }

    public enum WindowFeatures
    {
        NoTitle = 1,
    }

    public class WindowManagerLayoutParams : ViewGroup.LayoutParams
    {
        public WindowManagerLayoutParams() : base(MatchParent, MatchParent)
        {
        }
    }

    public class Window : Java.Lang.Object
    {
        private DecorView _decorView;

        public Window(Context context)
        {
            Context = context;
        }

        public Context Context { get; }

        public View DecorView => _decorView ?? (_decorView = new DecorView(Context));

        public SoftInput SoftInputMode { get; private set; }

        public WindowManagerFlags Flags { get; private set; }

        public int StatusBarColor { get; private set; }

        public Drawable BackgroundDrawable { get; private set; }

        public int LayoutWidth { get; private set; } = ViewGroup.LayoutParams.MatchParent;

        public int LayoutHeight { get; private set; } = ViewGroup.LayoutParams.MatchParent;

        public ICollection<WindowFeatures> Features { get; } = new HashSet<WindowFeatures>();

        public void SetSoftInputMode(SoftInput mode) => SoftInputMode = mode;

        public void SetLayout(int width, int height)
        {
            LayoutWidth = width;
            LayoutHeight = height;
        }

        public void AddFlags(WindowManagerFlags flags) => Flags |= flags;

        public void ClearFlags(WindowManagerFlags flags) => Flags &= ~flags;

        public void SetStatusBarColor(Color color) => StatusBarColor = color.ToArgb();

        public bool RequestFeature(WindowFeatures featureId) => ((HashSet<WindowFeatures>)Features).Add(featureId);

        public void SetBackgroundDrawable(Drawable drawable) => BackgroundDrawable = drawable;
    }

    public interface IWindowManager : IJavaObject
    {
        WindowMetrics CurrentWindowMetrics { get; }
    }

    internal sealed class WindowManager : Java.Lang.Object, IWindowManager
    {
        public const int ScreenWidth = 1080;
        public const int ScreenHeight = 2340;

        public WindowMetrics CurrentWindowMetrics => new WindowMetrics(new Rect(0, 0, ScreenWidth, ScreenHeight), WindowInsets.Screen);
    }

    public sealed class WindowMetrics : Java.Lang.Object
    {
        internal WindowMetrics(Rect bounds, WindowInsets insets)
        {
            Bounds = bounds;
            WindowInsets = insets;
        }

        public Rect Bounds { get; }

        public WindowInsets WindowInsets { get; }
    }

    public sealed class WindowInsets : Java.Lang.Object
    {
        internal const int StatusBarHeight = 66;
        internal const int NavigationBarHeight = 132;

        internal static readonly WindowInsets Screen = new WindowInsets();

        public int StableInsetTop => StatusBarHeight;

        public int StableInsetBottom => NavigationBarHeight;

        public Insets GetInsets(int typeMask)
        {
            var top = (typeMask & Type.StatusBars()) != 0 ? StatusBarHeight : 0;
            var bottom = (typeMask & Type.NavigationBars()) != 0 ? NavigationBarHeight : 0;
            return Insets.Of(0, top, 0, bottom);
        }

        public static class Type
        {
            public static int StatusBars() => 1;

            public static int NavigationBars() => 2;
        }
    }

    public class LayoutInflater : Java.Lang.Object
    {
        private readonly Context _context;

        private LayoutInflater(Context context)
        {
            _context = context;
        }

        public static LayoutInflater From(Context context) => new LayoutInflater(context);

        public Context Context => _context;

        /// <summary>Builds the view tree of a layout resource, as Resources' layouts describe it.</summary>
        public View Inflate(int resource, ViewGroup root)
        {
            var view = Android.Content.Res.Resources.CreateLayout(_context, resource);
            root?.AddView(view);
            // Returns the new view even when it was added to root; Android's Inflate with a
            // non-null root returns root itself.
            return view;
        }
    }
}

namespace Android.Views.InputMethods
{
    public sealed class InputMethodManager : Java.Lang.Object
    {
        public bool IsSoftInputShown { get; private set; }

        /// <summary>
        /// The token and flags are ignored, and nothing here sets IsSoftInputShown, so this returns
        /// false every time.
        /// </summary>
        public bool HideSoftInputFromWindow(Android.Views.IBinder windowToken, HideSoftInputFlags flags)
        {
            var wasShown = IsSoftInputShown;
            IsSoftInputShown = false;
            return wasShown;
        }
    }

    [Flags]
    public enum HideSoftInputFlags
    {
        None = 0,
    }
}
