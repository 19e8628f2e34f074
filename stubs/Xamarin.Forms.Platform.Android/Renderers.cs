// Stand-in for Xamarin.Forms.Platform.Android's renderers and effects: a renderer is an Android view
// bound to a Forms element; setting the element raises OnElementChanged/ElementChanged and the
// element's property changes reach OnElementPropertyChanged. View renderers create their native
// control when the element is set; the tracker lays the native view out at the element's bounds.
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Android.Content;
using Android.Runtime;
using Android.Views;
using AView = Android.Views.View;

namespace Xamarin.Forms.Platform.Android
{
    public class ElementChangedEventArgs<TElement> : EventArgs
        where TElement : Element
    {
        public ElementChangedEventArgs(TElement oldElement, TElement newElement)
        {
            OldElement = oldElement;
            NewElement = newElement;
        }

        public TElement OldElement { get; }

        public TElement NewElement { get; }
    }

    public class VisualElementChangedEventArgs : ElementChangedEventArgs<VisualElement>
    {
        public VisualElementChangedEventArgs(VisualElement oldElement, VisualElement newElement) : base(oldElement, newElement)
        {
        }
    }

    public interface IVisualElementRenderer : IRegisterable, IDisposable
    {
        VisualElement Element { get; }

        VisualElementTracker Tracker { get; }

        AView View { get; }

        event EventHandler<VisualElementChangedEventArgs> ElementChanged;

        void SetElement(VisualElement element);
    }

    public class VisualElementTracker : IDisposable
    {
        private readonly IVisualElementRenderer _renderer;

        public VisualElementTracker(IVisualElementRenderer renderer)
        {
            _renderer = renderer;
        }

        /// <summary>Lays the native view out at the element's bounds, in pixels.</summary>
        public void UpdateLayout()
        {
            var element = _renderer.Element;
            var view = _renderer.View;
            if (element == null || view == null)
            {
                return;
            }

            var bounds = element.Bounds;
            var context = view.Context;
            view.Layout((int)context.ToPixels(bounds.X), (int)context.ToPixels(bounds.Y), (int)context.ToPixels(bounds.Right), (int)context.ToPixels(bounds.Bottom));
        }

        /// <summary>
        /// Does nothing in this stub, whereas the Xamarin.Forms tracker unhooks itself from the
        /// element's events here.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public abstract class VisualElementRenderer<TElement> : ViewGroup, IVisualElementRenderer, IEffectControlProvider
        where TElement : VisualElement
    {
        private VisualElementTracker _tracker;

        protected VisualElementRenderer(Context context) : base(context)
        {
        }

        [Obsolete("This constructor is obsolete as of version 2.5. Please use VisualElementRenderer(Context) instead.")]
        protected VisualElementRenderer() : base(Forms.Context)
        {
        }

        protected VisualElementRenderer(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public TElement Element { get; private set; }

        VisualElement IVisualElementRenderer.Element => Element;

        public VisualElementTracker Tracker => _tracker ?? (_tracker = new VisualElementTracker(this));

        public AView View => this;

        public event EventHandler<VisualElementChangedEventArgs> ElementChanged;

        /// <summary>
        /// Unlike the Xamarin.Forms renderer, this stub does not register the element's effects
        /// here, so RegisterEffect runs only when something calls it directly.
        /// </summary>
        public void SetElement(TElement element)
        {
            var oldElement = Element;
            if (oldElement != null)
            {
                oldElement.PropertyChanged -= OnElementPropertyChanged;
            }

            Element = element;
            if (element != null)
            {
                element.PropertyChanged += OnElementPropertyChanged;
            }

            OnElementChanged(new ElementChangedEventArgs<TElement>(oldElement, element));
            ElementChanged?.Invoke(this, new VisualElementChangedEventArgs(oldElement, element));
        }

        /// <summary>
        /// A null or wrongly typed element goes through the cast here: null is accepted and a wrong
        /// type throws InvalidCastException. Xamarin.Forms throws ArgumentException for both.
        /// </summary>
        void IVisualElementRenderer.SetElement(VisualElement element) => SetElement((TElement)element);

        void IEffectControlProvider.RegisterEffect(Effect effect)
        {
            if (effect is PlatformEffect platformEffect)
            {
                platformEffect.Attach(this, this, Element);
            }
        }

        protected virtual void OnElementChanged(ElementChangedEventArgs<TElement> e)
        {
        }

        protected virtual void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && Element != null)
            {
                Element.PropertyChanged -= OnElementPropertyChanged;
            }

            base.Dispose(disposing);
        }
    }

    public abstract class ViewRenderer<TView, TNativeView> : VisualElementRenderer<TView>
        where TView : Xamarin.Forms.View
        where TNativeView : AView
    {
        protected ViewRenderer(Context context) : base(context)
        {
        }

        [Obsolete("This constructor is obsolete as of version 2.5. Please use ViewRenderer(Context) instead.")]
        protected ViewRenderer()
        {
        }

        public TNativeView Control { get; private set; }

        protected void SetNativeControl(TNativeView control)
        {
            if (Control != null)
            {
                RemoveView(Control);
            }

            Control = control;
            if (control != null)
            {
                AddView(control);
            }
        }

        /// <summary>The native control this renderer shows; renderers with a control of their own create it here.</summary>
        protected virtual TNativeView CreateNativeControl() => null;

        /// <summary>
        /// This stub creates the control as soon as an element arrives, for every view renderer. In
        /// Xamarin.Forms, each renderer's own OnElementChanged calls CreateNativeControl and
        /// SetNativeControl itself.
        /// </summary>
        protected override void OnElementChanged(ElementChangedEventArgs<TView> e)
        {
            base.OnElementChanged(e);
            if (e.NewElement != null && Control == null)
            {
                var control = CreateNativeControl();
                if (control != null)
                {
                    SetNativeControl(control);
                }
            }
        }
    }

    public class FormsEditText : global::Android.Widget.EditText
    {
        public FormsEditText(Context context) : base(context)
        {
        }
    }

    public class ButtonRenderer : ViewRenderer<Button, global::Android.Widget.Button>
    {
        public ButtonRenderer(Context context) : base(context)
        {
        }

        /// <summary>
        /// The text is copied once, when the control is created. Unlike Xamarin.Forms' renderers,
        /// this stub does not follow later Text changes, and the same holds for the entry, editor,
        /// label, picker and switch renderers below.
        /// </summary>
        protected override global::Android.Widget.Button CreateNativeControl() => new global::Android.Widget.Button(Context) { Text = Element?.Text };
    }

    public class EntryRenderer : ViewRenderer<Entry, FormsEditText>
    {
        public EntryRenderer(Context context) : base(context)
        {
        }

        protected override FormsEditText CreateNativeControl() => new FormsEditText(Context) { Text = Element?.Text, Hint = Element?.Placeholder };
    }

    public class EditorRenderer : ViewRenderer<Editor, FormsEditText>
    {
        public EditorRenderer(Context context) : base(context)
        {
        }

        protected override FormsEditText CreateNativeControl() => new FormsEditText(Context) { Text = Element?.Text, Hint = Element?.Placeholder };
    }

    public class LabelRenderer : ViewRenderer<Label, global::Android.Widget.TextView>
    {
        public LabelRenderer(Context context) : base(context)
        {
        }

        protected override global::Android.Widget.TextView CreateNativeControl() => new global::Android.Widget.TextView(Context) { Text = Element?.Text };
    }

    public class PickerRenderer : ViewRenderer<Picker, global::Android.Widget.EditText>
    {
        public PickerRenderer(Context context) : base(context)
        {
        }

        protected override global::Android.Widget.EditText CreateNativeControl() => new global::Android.Widget.EditText(Context) { Text = Element?.SelectedItem?.ToString() };
    }

    public class SwitchRenderer : ViewRenderer<Switch, global::Android.Widget.Switch>
    {
        public SwitchRenderer(Context context) : base(context)
        {
        }

        protected override global::Android.Widget.Switch CreateNativeControl() => new global::Android.Widget.Switch(Context) { Checked = Element?.IsToggled == true };
    }

    public class WebViewRenderer : ViewRenderer<WebView, global::Android.Webkit.WebView>
    {
        public WebViewRenderer(Context context) : base(context)
        {
        }

        [Obsolete("This constructor is obsolete as of version 2.5. Please use WebViewRenderer(Context) instead.")]
        public WebViewRenderer()
        {
        }

        /// <summary>
        /// The control is a bare WebView that never loads the element's Source, whereas the
        /// Xamarin.Forms renderer loads it and sets its own WebViewClient.
        /// </summary>
        protected override global::Android.Webkit.WebView CreateNativeControl() => new global::Android.Webkit.WebView(Context);
    }

    public class ListViewRenderer : ViewRenderer<ListView, global::Android.Widget.ListView>
    {
        public ListViewRenderer(Context context) : base(context)
        {
        }

        protected virtual AndroidX.SwipeRefreshLayout.Widget.SwipeRefreshLayout CreateNativePullToRefresh(Context context) => new AndroidX.SwipeRefreshLayout.Widget.SwipeRefreshLayout(context);

        /// <summary>The list sits in its pull-to-refresh layout, as on Android.</summary>
        protected override void OnElementChanged(ElementChangedEventArgs<ListView> e)
        {
            if (e.NewElement != null && Control == null)
            {
                var list = new global::Android.Widget.ListView(Context);
                SetNativeControl(list);
                RemoveView(list);
                var refresh = CreateNativePullToRefresh(Context);
                refresh.AddView(list);
                AddView(refresh);
            }

            base.OnElementChanged(e);
        }
    }

    public class PageRenderer : VisualElementRenderer<Page>
    {
        public PageRenderer(Context context) : base(context)
        {
        }

        [Obsolete("This constructor is obsolete as of version 2.5. Please use PageRenderer(Context) instead.")]
        public PageRenderer()
        {
        }
    }

    /// <summary>The renderer of an element that has none of its own: a plain container.</summary>
    public class DefaultRenderer : VisualElementRenderer<VisualElement>
    {
        public DefaultRenderer(Context context) : base(context)
        {
        }
    }

    public class RefreshViewRenderer : AndroidX.SwipeRefreshLayout.Widget.SwipeRefreshLayout, IVisualElementRenderer
    {
        private VisualElementTracker _tracker;

        public RefreshViewRenderer(Context context) : base(context)
        {
        }

        public RefreshView Element { get; private set; }

        VisualElement IVisualElementRenderer.Element => Element;

        public VisualElementTracker Tracker => _tracker ?? (_tracker = new VisualElementTracker(this));

        public AView View => this;

        public event EventHandler<VisualElementChangedEventArgs> ElementChanged;

        public void SetElement(VisualElement element)
        {
            var oldElement = Element;
            Element = (RefreshView)element;
            // IsRefreshing is read only here. Later changes and the user's pull are not passed
            // between element and layout, as they are in Xamarin.Forms' renderer.
            Refreshing = Element?.IsRefreshing == true;
            ElementChanged?.Invoke(this, new VisualElementChangedEventArgs(oldElement, element));
        }
    }

    /// <summary>
    /// A plain FrameLayout that scrolls nothing, where Xamarin.Forms renders a ScrollView with a
    /// scrolling Android view.
    /// </summary>
    public class ScrollViewRenderer : global::Android.Widget.FrameLayout, IVisualElementRenderer
    {
        private VisualElementTracker _tracker;

        public ScrollViewRenderer(Context context) : base(context)
        {
        }

        public ScrollView Element { get; private set; }

        VisualElement IVisualElementRenderer.Element => Element;

        public VisualElementTracker Tracker => _tracker ?? (_tracker = new VisualElementTracker(this));

        public AView View => this;

        public event EventHandler<VisualElementChangedEventArgs> ElementChanged;

        public void SetElement(VisualElement element)
        {
            var oldElement = Element;
            Element = (ScrollView)element;
            ElementChanged?.Invoke(this, new VisualElementChangedEventArgs(oldElement, element));
        }

        public override bool OnInterceptTouchEvent(MotionEvent ev) => Element?.Orientation != ScrollOrientation.Neither;

        public override bool OnTouchEvent(MotionEvent ev) => Element?.Orientation != ScrollOrientation.Neither;
    }

    public abstract class PlatformEffect : PlatformEffect<ViewGroup, AView>
    {
        private static readonly System.Reflection.PropertyInfo _container = typeof(PlatformEffect<ViewGroup, AView>).GetProperty(nameof(Container));
        private static readonly System.Reflection.PropertyInfo _control = typeof(PlatformEffect<ViewGroup, AView>).GetProperty(nameof(Control));

        /// <summary>What the platform does when an effect is attached to a rendered element: it learns its native views, then OnAttached runs.</summary>
        internal void Attach(ViewGroup container, AView control, Element element)
        {
            _container.SetValue(this, container);
            _control.SetValue(this, control);
            typeof(Effect).GetProperty(nameof(Element)).SetValue(this, element);
            typeof(Effect).GetMethod("SendAttached", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(this, null);
        }
    }

    public static class Platform
    {
        private static readonly ConditionalWeakTable<VisualElement, IVisualElementRenderer> _renderers = new ConditionalWeakTable<VisualElement, IVisualElementRenderer>();

        /// <summary>The renderer the exported renderers give for the element's type, bound to the element.</summary>
        public static IVisualElementRenderer CreateRendererWithContext(VisualElement element, Context context)
        {
            var renderer = Internals.Registrar.Registered.GetHandlerForObject<IVisualElementRenderer>(element, context) ?? new DefaultRenderer(context);
            renderer.SetElement(element);
            return renderer;
        }

        public static IVisualElementRenderer GetRenderer(VisualElement bindable) => _renderers.TryGetValue(bindable, out var renderer) ? renderer : null;

        /// <summary>Keeps the element's renderer; an element with one is platform-enabled (its queued alerts are then shown).</summary>
        public static void SetRenderer(VisualElement bindable, IVisualElementRenderer value)
        {
            _renderers.Remove(bindable);
            if (value != null)
            {
                _renderers.Add(bindable, value);
            }

            bindable.IsPlatformEnabled = value != null;
        }
    }

    public static class VisualElementExtensions
    {
        public static IVisualElementRenderer GetRenderer(this VisualElement self) => Platform.GetRenderer(self);
    }

    public static class ContextExtensions
    {
        public static double FromPixels(this Context self, double pixels) => pixels / self.Resources.DisplayMetrics.Density;

        public static float ToPixels(this Context self, double dp) => (float)Math.Round(dp * self.Resources.DisplayMetrics.Density);

        public static AndroidX.Fragment.App.FragmentManager GetFragmentManager(this Context context)
        {
            return (context as AndroidX.Fragment.App.FragmentActivity)?.SupportFragmentManager;
        }
    }

    public static class ColorExtensions
    {
        public static global::Android.Graphics.Color ToAndroid(this Color self)
        {
            return new global::Android.Graphics.Color((int)(self.R * 255), (int)(self.G * 255), (int)(self.B * 255), (int)(self.A * 255));
        }
    }
}

namespace Xamarin.Forms.Platform.Android.AppCompat
{
    public class NavigationPageRenderer : VisualElementRenderer<NavigationPage>
    {
        public NavigationPageRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<NavigationPage> e)
        {
            base.OnElementChanged(e);
            if (e.OldElement != null)
            {
                ((INavigationPageController)e.OldElement).PushRequested -= OnPushRequested;
                ((INavigationPageController)e.OldElement).PopRequested -= OnPopRequested;
                ((INavigationPageController)e.OldElement).PopToRootRequested -= OnPopToRootRequested;
            }

            if (e.NewElement != null)
            {
                ((INavigationPageController)e.NewElement).PushRequested += OnPushRequested;
                ((INavigationPageController)e.NewElement).PopRequested += OnPopRequested;
                ((INavigationPageController)e.NewElement).PopToRootRequested += OnPopToRootRequested;
            }
        }

        /// <summary>
        /// Push and pop finish at once with true and change no native view, whereas Xamarin.Forms'
        /// renderer switches page fragments before its task completes.
        /// </summary>
        protected virtual Task<bool> OnPushAsync(Page view, bool animated) => Task.FromResult(true);

        protected virtual Task<bool> OnPopViewAsync(Page page, bool animated) => Task.FromResult(true);

        protected virtual Task<bool> OnPopToRootAsync(Page page, bool animated) => Task.FromResult(true);

        private void OnPushRequested(object sender, Internals.NavigationRequestedEventArgs e) => e.Task = OnPushAsync(e.Page, e.Animated);

        private void OnPopRequested(object sender, Internals.NavigationRequestedEventArgs e) => e.Task = OnPopViewAsync(e.Page, e.Animated);

        private void OnPopToRootRequested(object sender, Internals.NavigationRequestedEventArgs e) => e.Task = OnPopToRootAsync(e.Page, e.Animated);
    }
}
