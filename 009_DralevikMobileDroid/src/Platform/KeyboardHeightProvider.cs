/*
 * Measures the soft keyboard's height by attaching an invisible popup window to an activity's
 * content view. The popup has zero width and full height. Because it uses AdjustResize, its
 * visible display frame shrinks when the keyboard opens. On every global layout pass, the code
 * subtracts the visible frame height and the navigation-bar and status-bar insets from the screen
 * height. It reports the result through the callback, or 0 below a small threshold.
 */
using Android.App;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using System;
using Dralevik.Mobile.Interfaces.Services;
using Dralevik.Mobile.Services;

namespace Dralevik.Mobile.Droid.Platform
{
    public class KeyboardHeightProvider : PopupWindow
    {
        /// <summary>
        /// The new instance is not returned or stored. The callback is the only output.
        /// </summary>
        public static void AssignKeyboardHeightProviderToActivity(Activity activity, Action<int> keyboardHeightChangedAction)
        {
            new KeyboardHeightProvider(activity, keyboardHeightChangedAction);
        }
        
        KeyboardHeightProvider(Activity activity, Action<int> keyboardHeightChangedAction) : base(activity)
        {            
            try
            {
                var parentView = activity.FindViewById(Android.Resource.Id.Content);
                var popupView = new LinearLayout(activity)
                {
                    LayoutParameters = new LinearLayout.LayoutParams(
                    ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent),
                };

                popupView.ViewTreeObserver.GlobalLayout += (sender, args) =>
                {
                    int fullViewHeight = GetScreenHeight(parentView, activity);
                    Rect r = new Rect();

                    //r will be populated with the coordinates of your view that area still visible.
                    popupView.GetWindowVisibleDisplayFrame(r);

                    // For example, a 2400 px screen with a 130 px navigation bar, an 80 px status
                    // bar and a 1400 px visible frame gives 2400 - 130 - 80 - 1400 = 790 px of
                    // keyboard. With the keyboard closed the frame is about 2190 px and the result
                    // is near 0.
                    int currentViewHeight = fullViewHeight - (int)GetSoftButtonsBarHeight(activity) - (int)GetStatusBarHeight(activity) - (r.Bottom - r.Top);
                    // Results under 100 px are reported as 0, so small leftovers from inset
                    // differences do not count as a keyboard.
                    currentViewHeight = currentViewHeight < 100 ? 0 : currentViewHeight;
                    keyboardHeightChangedAction?.Invoke(currentViewHeight);
                };

                this.ContentView = popupView;
                this.SoftInputMode = SoftInput.AdjustResize | SoftInput.StateAlwaysVisible;
                this.InputMethodMode = InputMethod.Needed;
                // Zero width keeps the popup from covering any content, while full height lets its
                // visible frame follow the keyboard.
                this.Width = 0;
                this.Height = ViewGroup.LayoutParams.MatchParent;
                SetBackgroundDrawable(new ColorDrawable(Android.Graphics.Color.Transparent));
                // The show call is posted so that it runs after the parent view is attached and
                // laid out, because a popup needs an attached anchor window.
                parentView.Post(() => ShowAtLocation(parentView, GravityFlags.NoGravity, 0, 0));
            }
            catch (Exception ex)
            {
                // If setup fails, the exception goes to analytics and the callback is never
                // invoked.
                AnalyticsService.TrackException(ex);
            }
        }

        private float GetSoftButtonsBarHeight(Activity activity)
        {
            float softButtonsBarHeight = 0f;

            var windowManager = activity.GetSystemService("window").JavaCast<IWindowManager>();
            if (windowManager != null)
            {
                // On API 30 and later, the navigation-bar inset comes from the current window
                // metrics. Earlier versions read the decor view's stable bottom inset, or 0 when
                // any part of that chain is null.
                if (Build.VERSION.SdkInt >= BuildVersionCodes.R)
                {
                    var insets = windowManager.CurrentWindowMetrics.WindowInsets.GetInsets(WindowInsets.Type.NavigationBars());
                    softButtonsBarHeight = insets.Bottom;
                }
                else
                {
                    softButtonsBarHeight = activity.Window?.DecorView?.RootWindowInsets?.StableInsetBottom ?? 0;
                }
            }

            return softButtonsBarHeight;
        }

        private float GetStatusBarHeight(Activity activity)
        {
            float statusBar = 0f;

            var windowManager = activity.GetSystemService("window").JavaCast<IWindowManager>();
            if (windowManager != null)
            {
                if (Build.VERSION.SdkInt >= BuildVersionCodes.R)
                {
                    var insets = windowManager.CurrentWindowMetrics.WindowInsets.GetInsets(WindowInsets.Type.StatusBars());
                    statusBar = insets.Top;
                }
                else
                {
                    statusBar = activity.Window?.DecorView?.RootWindowInsets?.StableInsetTop ?? 0;
                }
            }

            return statusBar;
        }

        private int GetScreenHeight(global::Android.Views.View view, Activity activity)
        {
            if (Build.VERSION.SdkInt >= BuildVersionCodes.R)
            {
                var windowManager = activity.GetSystemService("window").JavaCast<IWindowManager>();
                return windowManager.CurrentWindowMetrics.Bounds.Height();
            }

            // Before API 30 the root view's height is used as the screen height.
            return view.RootView.Height;
        }
    }
}
