/*
 * Pads the bottom of a BaseContentPage by the soft keyboard height, so content is not hidden
 * behind the keyboard. Tracking works only when the page has TrackKeyboardState set and the host
 * activity is MainActivity. In that case it subscribes to MainActivity.OnKeyboardHeightChanged,
 * which reports heights in pixels. It converts each height to layout units and adds it to the
 * padding recorded when it subscribed. The page can switch tracking on or off through
 * TrackKeyboardStateCanChange. Switching it off unsubscribes, hides the keyboard and restores the
 * recorded padding.
 */
using System;
using Android.App;
using Android.Views;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Pages;
using Dralevik.Mobile.Pages.Native;
using Xamarin.Forms.Internals;
using Thickness = Xamarin.Forms.Thickness;

[assembly: global::Xamarin.Forms.ExportRenderer(typeof(global::Dralevik.Mobile.Pages.BaseContentPage), typeof(global::Dralevik.Mobile.Droid.Renderers.BaseContentPageRenderer))]

namespace Dralevik.Mobile.Droid.Renderers
{
    public class BaseContentPageRenderer : PageRenderer
    {
        /// <summary>
        /// Last keyboard height in pixels that was acted on. It starts at 0, so a first report of 0
        /// (keyboard closed) changes nothing.
        /// </summary>
        private int _usableHeightPrevious;
        private readonly Android.App.Activity _activity;
        /// <summary>
        /// Pixels per layout unit. It falls back to 3 when the context or its display metrics are
        /// null.
        /// </summary>
        private readonly float _density;
        /// <summary>
        /// Baseline padding recorded at subscription. Every padding set later is rebuilt from it,
        /// so keyboard heights never add up across show/hide cycles.
        /// </summary>
        private Thickness _initPadding;

        public BaseContentPageRenderer() : base()
        {
            _activity = (Android.App.Activity)Context;
            _density = Context?.Resources?.DisplayMetrics?.Density ?? 3;
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Page> e)
        {
            base.OnElementChanged(e);

            // Subscribes only on first attach, so re-targeting the renderer does not add a second
            // handler.
            if (e.OldElement == null)
            {
                if (e.NewElement is BaseContentPage basePage)
                {
                    SubscribeOnKeyboardNotificationsIfNeeded();
                    basePage.TrackKeyboardStateCanChange += OnTrackKeyboardStateCanChange;
                }
            }
        }

        private void OnTrackKeyboardStateCanChange(object sender, bool subscribe)
        {
            if (subscribe)
            {
                SubscribeOnKeyboardNotificationsIfNeeded();
                return;
            }

            // Unsubscribes first so no height event arrives while the keyboard is being hidden.
            // The padding is then reset directly.
            UnsubscribeOnKeyboardNotifications();
            Dralevik.Mobile.Services.DependencyService.Container.Resolve<IKeyboardHelper>().HideKeyboard();
            OnKeyboardNotification(this, false, 0);
        }
        
        private void SubscribeOnKeyboardNotificationsIfNeeded()
        {
            if (Element is BaseContentPage basePage && basePage.TrackKeyboardState)
            {
                if (_activity is MainActivity mainActivity)
                {
                    // Read before the handler is attached, so the first keyboard event already has
                    // a baseline.
                    _initPadding = basePage.Padding;
                    mainActivity.OnKeyboardHeightChanged += ViewTreeObserverOnGlobalLayout;
                }
            }
        }

        /// <summary>
        /// Despite its name, this handles MainActivity's keyboard-height event. newHeight is in
        /// pixels.
        /// </summary>
        private void ViewTreeObserverOnGlobalLayout(object sender, int newHeight)
        {
            try
            {
                PossiblyResizeChildOfContent(RootView, newHeight);
            }
            catch (ObjectDisposedException)
            { /* The completion is too late and the RootView is already disposed. We can simple skip the event. */ }
            catch(Exception ex)
            {
                AnalyticsService.TrackException(ex);
            }
        }

        private void UnsubscribeOnKeyboardNotifications()
        {
            if (_activity is MainActivity mainActivity)
            {
                mainActivity.OnKeyboardHeightChanged -= ViewTreeObserverOnGlobalLayout;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Removing a handler that was never added is a no-op for a C# event, so this guard
            // only skips the call.
            if (Element is BaseContentPage basePage && basePage.TrackKeyboardState && _activity is MainActivity)
            {
                UnsubscribeOnKeyboardNotifications();
            }
         
            base.Dispose(disposing);
        }

        private void OnKeyboardNotification(object sender, bool showed, float keyboardHeight)
        {
            try
            {
                if (Element is BaseContentPage basePage)
                {
                    // ScrollView pages keep their padding and get neither KeyboardWillShow nor
                    // KeyboardWillHide.
                    if (basePage.Content is ScrollView)
                        return;

                    if (showed)
                    {
                        // Example: a 900 px keyboard at density 3 arrives as 300, and with an
                        // initial bottom of 16 the new bottom padding is 316.
                        var valueWithInitBottom = keyboardHeight + _initPadding.Bottom;
                        basePage.Padding = new Thickness(_initPadding.Left, _initPadding.Top, _initPadding.Right, valueWithInitBottom);
                    }
                    else
                    {
                        basePage.Padding = new Thickness(_initPadding.Left, _initPadding.Top, _initPadding.Right, _initPadding.Bottom);
                    }

                    if (showed)
                    {
                        basePage.KeyboardWillShow();
                    }
                    else
                    {
                        basePage.KeyboardWillHide();
                    }
                    
                }
            }
            catch (Exception e)
            {
                AnalyticsService.TrackException(e);
            }
        }

        private void PossiblyResizeChildOfContent(Android.Views.View view, int newHeight)
        {
            try
            {
                // Repeated reports of the same height are ignored. A height of 0 means the
                // keyboard is closed.
                if (newHeight != _usableHeightPrevious)
                {
                    var isOpenKeyboard = newHeight > 0;
                    if (isOpenKeyboard)
                    {
                        OnKeyboardNotification(this, true, newHeight / _density);
                    }
                    else
                    {
                        OnKeyboardNotification(this, false, 0);
                    }

                    // Lays out the native root and the Forms page again so the new padding takes
                    // effect.
                    view.RequestLayout();
                    Element.ForceLayout();
                    // Stored only after the update succeeds, so a thrown step lets the next event
                    // with the same height try again.
                    _usableHeightPrevious = newHeight;
                }
            }
            catch (Exception e)
            {
                AnalyticsService.TrackException(e);
            }
        }
    }
}
