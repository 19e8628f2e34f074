/*
 * Generic base renderer for any Forms element with a Padding property. It pads the element's
 * bottom when the soft keyboard covers the window. It does not use a keyboard event. Instead it
 * watches every global layout pass of the window's decor view and compares the visible display
 * frame with the screen height minus the status and navigation bars. Padding and ForceLayout are
 * reached by reflection, because T is only known to be a VisualElement and IPaddingElement. The
 * layout listener is attached in the constructor and removed in Dispose.
 */
using System;
using System.Reflection;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Java.Interop;
using Dralevik.Mobile.Pages.Native;
using Dralevik.Mobile.Services;
using Color = Android.Graphics.Color;

namespace Dralevik.Mobile.Droid.Renderers
{
    public abstract class BaseExtensionAdaptiveKeyboardViewRenderer<T> : Xamarin.Forms.Platform.Android.VisualElementRenderer<T>
        where T : Xamarin.Forms.VisualElement, Xamarin.Forms.IPaddingElement
    {
        /// <summary>
        /// Visible frame height in pixels from the last handled pass. It starts at 0, so the first
        /// layout pass always computes padding.
        /// </summary>
        private int _usableHeightPrevious;
        private readonly Android.App.Activity _activity;
        private readonly float _density;
        private ViewTreeObserver _layoutObserver;
        /// <summary>
        /// Kept so Dispose can remove this exact delegate instance.
        /// </summary>
        private EventHandler _globalLayoutHandler;

        public BaseExtensionAdaptiveKeyboardViewRenderer(Context context) : base(context)
        {
            _activity = (Android.App.Activity)context;
            _density = context?.Resources?.DisplayMetrics?.Density ?? 3;

            _globalLayoutHandler = (sender, e) => 
            {
                try
                {
                    PossiblyResizeChildOfContent(this.RootView);
                }
                catch (Exception ex)
                {
                    AnalyticsService.TrackException(ex);
                }
            };
            // Observes the whole window when it has a decor view, otherwise this view's root.
            _layoutObserver = (_activity.Window?.DecorView ?? this.RootView).ViewTreeObserver;
            _layoutObserver.GlobalLayout += _globalLayoutHandler;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && _layoutObserver != null)
            {
                // A replaced ViewTreeObserver is no longer alive, and Android throws
                // IllegalStateException when removing listeners from it.
                if (_layoutObserver.IsAlive)
                {
                    _layoutObserver.GlobalLayout -= _globalLayoutHandler;
                }
                _layoutObserver = null;
            }
            base.Dispose(disposing);
        }

        private void PossiblyResizeChildOfContent(View view)
        {
            try
            {
                // Both bar heights are in pixels and are subtracted so they are not counted as
                // keyboard.
                var paddingHeight = GetSoftButtonsBarHeight() + GetStatusBarHeight();
                var usableHeightNow = GetUsableScreenHeight(view);
                if (usableHeightNow != _usableHeightPrevious)
                {
                    // Example: a 2400 px screen with a 120 px navigation bar and an 80 px status
                    // bar gives allHeight 2200. A 1300 px visible frame then means a keyboard of
                    // 900.
                    var allHeight = GetScreenHeight(view) - (int)paddingHeight;
                    var keyboardHeight = allHeight - usableHeightNow;
                    // The keyboard must cover more than a sixth of the available height (integer
                    // division, 366 in the example). This ignores smaller changes to the visible
                    // frame.
                    if (keyboardHeight > (allHeight / 6))
                    {
                        // Only the bottom is set. Left, top and right are forced to 0, replacing
                        // any other padding the element had.
                        SetPadding(new Xamarin.Forms.Thickness(0, 0, 0, keyboardHeight / _density));
                    }
                    else
                    {
                        SetPadding(new Xamarin.Forms.Thickness(0,0,0,0));
                    }

                    view.RequestLayout();
                    ((object)Element)?.GetType().GetMethod("ForceLayout")?.Invoke(Element, null);
                    _usableHeightPrevious = usableHeightNow;
                }
            }
            catch (Exception e)
            {
                AnalyticsService.TrackException(e);
            }
        }

        private void SetPadding(Xamarin.Forms.Thickness padding)
        {
            // When T has no public Padding property, GetProperty returns null and SetValue throws.
            // The caller's catch then reports it.
            PropertyInfo property = ((object)Element).GetType().GetProperty("Padding");
            property.SetValue(Element, padding);
        }
        
        private float GetSoftButtonsBarHeight()
        {
            float height = 0;
            var windowManager = (IWindowManager)(_activity.GetSystemService(Context.WindowService)).JavaCast<IWindowManager>();
            if (windowManager != null)
            {
                // API 30 and later read navigation bar insets from WindowMetrics. Older versions
                // use the decor view's stable bottom inset, or 0 when it is unavailable.
                if ((int)Build.VERSION.SdkInt >= (int)BuildVersionCodes.R)
                {
                    var insets = windowManager.CurrentWindowMetrics.WindowInsets.GetInsets(WindowInsets.Type.NavigationBars());
                    height = insets.Bottom;
                }
                else
                {
                    height = _activity.Window?.DecorView?.RootWindowInsets?.StableInsetBottom ?? 0;
                }
            }

            return height;
        }
        
        private float GetStatusBarHeight()
        {
            float height = 0;
            var windowManager = (IWindowManager)(_activity.GetSystemService(Context.WindowService)).JavaCast<IWindowManager>();
            if (windowManager != null)
            {
                // Same split by API level as the navigation bar, using the top inset for the
                // status bar.
                if ((int)Build.VERSION.SdkInt >= (int)BuildVersionCodes.R)
                {
                    var insets = windowManager.CurrentWindowMetrics.WindowInsets.GetInsets(WindowInsets.Type.StatusBars());
                    height = insets.Top;
                }
                else
                {
                    height = _activity.Window?.DecorView?.RootWindowInsets?.StableInsetTop ?? 0;
                }
            }

            return height;
        }

        private int GetUsableScreenHeight(View view)
        {
            Rect r = new Rect();
            view.GetWindowVisibleDisplayFrame(r);
            // Height of the visible part of the window, which shrinks when the keyboard overlays
            // it.
            return r.Bottom - r.Top;
        }

        private int GetScreenHeight(View view)
        {
            // API 30 and later take the window bounds. Older versions use the root view's measured
            // height.
            if ((int)Build.VERSION.SdkInt >= (int)BuildVersionCodes.R)
            {
                var windowManager = (IWindowManager)(_activity.GetSystemService(Context.WindowService)).JavaCast<IWindowManager>();
                return windowManager.CurrentWindowMetrics.Bounds.Height();
            }

            return view.RootView.Height;
        }
    }
}
