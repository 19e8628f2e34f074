// Stand-in for Mono.Android's Android.Widget: layouts, text and list widgets, switches, popups,
// toasts and the video view, keeping their state (text, hint, checked state, listeners, shown
// toasts). Nothing is drawn.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Views;

namespace Android.Widget
{
    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context)
        {
        }

        protected FrameLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height)
            {
            }

            public GravityFlags Gravity { get; set; }
        }
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context)
        {
        }

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height)
            {
            }
        }
    }

    public class TextView : View
    {
        public TextView(Context context) : base(context)
        {
        }

        protected TextView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Text starts as null and keeps a null that is set. On Android a new TextView's text is
        /// empty, and setting null gives empty text.
        /// </summary>
        public string Text { get; set; }

        public string Hint { get; set; }

        public Color HintTextColor { get; private set; }

        public PaintFlags PaintFlags { get; set; }

        public Drawable[] CompoundDrawables { get; private set; } = new Drawable[4];

        public void SetHintTextColor(Color color) => HintTextColor = color;

        public void SetCompoundDrawablesWithIntrinsicBounds(Drawable left, Drawable top, Drawable right, Drawable bottom)
        {
            CompoundDrawables = new[] { left, top, right, bottom };
        }
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context)
        {
        }
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context)
        {
        }
    }

    public class ImageView : View
    {
        public ImageView(Context context) : base(context)
        {
        }
    }

    public class ProgressBar : View
    {
        public ProgressBar(Context context) : base(context)
        {
        }
    }

    public class ScrollView : FrameLayout
    {
        public ScrollView(Context context) : base(context)
        {
        }
    }

    public abstract class AdapterView : ViewGroup
    {
        protected AdapterView(Context context) : base(context)
        {
        }

        public IOnItemClickListener OnItemClickListener { get; set; }

        public event EventHandler<ItemClickEventArgs> ItemClick;

        /// <summary>A tap on an item: the listener and the ItemClick handlers hear of it.</summary>
        public bool PerformItemClick(View view, int position, long id)
        {
            OnItemClickListener?.OnItemClick(this, view, position, id);
            ItemClick?.Invoke(this, new ItemClickEventArgs(this, view, position, id));
            return OnItemClickListener != null || ItemClick != null;
        }

        public interface IOnItemClickListener : IJavaObject
        {
            void OnItemClick(AdapterView parent, View view, int position, long id);
        }

        public class ItemClickEventArgs : EventArgs
        {
            public ItemClickEventArgs(AdapterView parent, View view, int position, long id)
            {
                Parent = parent;
                View = view;
                Position = position;
                Id = id;
            }

            public AdapterView Parent { get; }

            public View View { get; }

            public int Position { get; }

            public long Id { get; }
        }
    }

    public class ListView : AdapterView
    {
        public ListView(Context context) : base(context)
        {
        }

        public Drawable Selector { get; set; }

        public Color CacheColorHint { get; set; }

        public void SetSelector(Drawable selector) => Selector = selector;

        /// <summary>
        /// The id is read as a color and wrapped in a ColorDrawable. Android loads it as a drawable
        /// resource, so a state-list or image selector becomes one plain color here.
        /// </summary>
        public void SetSelector(int resID) => Selector = new ColorDrawable(new Color(Context.GetColor(resID)));
    }

    public abstract class CompoundButton : Button
    {
        private bool _checked;

        protected CompoundButton(Context context) : base(context)
        {
        }

        public bool Checked
        {
            get => _checked;
            set
            {
                if (_checked != value)
                {
                    _checked = value;
                    CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value));
                }
            }
        }

        public event EventHandler<CheckedChangeEventArgs> CheckedChange;

        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(bool isChecked)
            {
                IsChecked = isChecked;
            }

            public bool IsChecked { get; }
        }
    }

    public class Switch : CompoundButton
    {
        public Switch(Context context) : base(context)
        {
        }

        public Drawable ThumbDrawable { get; set; } = new ColorDrawable();

        public Drawable TrackDrawable { get; set; } = new ColorDrawable();
    }

    public enum InputMethod
    {
        FromFocusable = 0,
        Needed = 1,
        NotNeeded = 2,
    }

    public class PopupWindow : Java.Lang.Object
    {
        public PopupWindow(Context context)
        {
            Context = context;
        }

        public Context Context { get; }

        public View ContentView { get; set; }

        public SoftInput SoftInputMode { get; set; }

        public InputMethod InputMethodMode { get; set; }

        public int Width { get; set; }

        public int Height { get; set; }

        public bool IsShowing { get; private set; }

        public Drawable BackgroundDrawable { get; private set; }

        public void SetBackgroundDrawable(Drawable background) => BackgroundDrawable = background;

        /// <summary>Shows the popup over the parent's window: its content is laid out at the window's size.</summary>
        public void ShowAtLocation(View parent, GravityFlags gravity, int x, int y)
        {
            // Gravity is ignored and the content is only laid out at x and y. Android places the
            // popup window relative to the gravity.
            IsShowing = true;
            var root = parent.RootView;
            ContentView?.Layout(x, y, Width > 0 ? x + Width : root.Width, Height > 0 ? y + Height : root.Height);
        }
    }

    public enum ToastLength
    {
        Short = 0,
        Long = 1,
    }

    public class Toast : Java.Lang.Object
    {
        private static readonly List<string> _shown = new List<string>();

        private Toast(string text, ToastLength duration)
        {
            Text = text;
            Duration = duration;
        }

        public string Text { get; }

        public ToastLength Duration { get; }

        /// <summary>The texts of the toasts shown so far, oldest first.</summary>
        public static IReadOnlyList<string> Shown
        {
            get
            {
                lock (_shown)
                {
                    return _shown.ToArray();
                }
            }
        }

        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(text, duration);

        /// <summary>
        /// Show only appends the text to the static list that Shown reads, and nothing is
        /// displayed. Android queues the toast for display on screen.
        /// </summary>
        public void Show()
        {
            lock (_shown)
            {
                _shown.Add(Text);
            }
        }
    }

    public class VideoView : View
    {
        private Android.Media.MediaPlayer.IOnPreparedListener _prepared;

        public VideoView(Context context) : base(context)
        {
        }

        public Android.Net.Uri VideoUri { get; private set; }

        public Android.Media.MediaPlayer.IOnCompletionListener CompletionListener { get; private set; }

        public Android.Media.MediaPlayer.IOnErrorListener ErrorListener { get; private set; }

        public void SetVideoURI(Android.Net.Uri uri)
        {
            VideoUri = uri;
            Post(Prepare);
        }

        public void SetOnPreparedListener(Android.Media.MediaPlayer.IOnPreparedListener listener) => _prepared = listener;

        public void SetOnCompletionListener(Android.Media.MediaPlayer.IOnCompletionListener listener) => CompletionListener = listener;

        public void SetOnErrorListener(Android.Media.MediaPlayer.IOnErrorListener listener) => ErrorListener = listener;

        /// <summary>
        /// Opens the video: an android.resource:// address names a raw resource of the app, by id or
        /// by name; one that isn't there is an error, else the player is prepared.
        /// </summary>
        private void Prepare()
        {
            // Only a URI whose last path segment names an app raw resource, or its numeric id,
            // gets prepared. A file or network address reports an error, where Android would try
            // to play it.
            var name = VideoUri?.LastPathSegment;
            if (int.TryParse(name, out var id))
            {
                name = Android.Content.Res.Resources.NameOf("raw", id);
            }

            var player = new Android.Media.MediaPlayer(p => CompletionListener?.OnCompletion(p));
            if (string.IsNullOrEmpty(name) || Context.Resources.GetIdentifier(name, "raw", Context.PackageName) == 0)
            {
                ErrorListener?.OnError(player, Android.Media.MediaError.Unknown, 0);
                return;
            }

            _prepared?.OnPrepared(player);
        }
    }
}
