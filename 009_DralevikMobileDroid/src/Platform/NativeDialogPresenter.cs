/*
 * Shows Xamarin.Forms pages as native overlays, and shows Android alerts, on one activity that
 * Initialize supplies. Initialize must run first, because it also creates the popup list. Each
 * page is laid out to the window size, rendered, added on top of the activity's content frame and
 * tracked in _popups. GoBack and ClosePopupByIndexPosition can then remove the newest overlay or a
 * chosen one. Alerts are posted to the main looper and awaited through completion sources that
 * button presses and dismissal complete. The progress dialog fragment is created lazily by the
 * popup methods.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using System.Linq;
using AndroidX.Fragment.App;
using Android.Views;
using Xamarin.Forms;
using System.Threading.Tasks;
using Dralevik.Mobile.Droid.Dialogs;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Interfaces.Platform;
using Dralevik.Mobile.Models.Native;
using Dralevik.Mobile.Pages.Native.TormeTor;
using Xamarin.Forms.Platform.Android;
using ContextExtensions = Xamarin.Forms.Platform.Android.ContextExtensions;

namespace Dralevik.Mobile.Droid.Platform
{
    public class NativeDialogPresenter : INativeDialogPresenter, IDisposable
    {
        /// <summary>
        /// Overlay views kept in the order they were added, so the last one is the topmost.
        /// </summary>
        private List<Android.Views.View> _popups;
        /// <summary>
        /// Shared by ShowAlertAsync's button handler and OnAlertDismissEvent. Each new alert
        /// replaces it, so only the latest alert's task is completed.
        /// </summary>
        private TaskCompletionSource<bool> _taskCompletionSource;
        
        private DralevikProgress _progressPopup;
        /// <summary>
        /// Set only when a NavigationNativeBottomSheet with this view model is shown. It switches
        /// GoBack to bottom-sheet navigation, and nothing here clears it.
        /// </summary>
        private NavigationNativeBottomSheetViewModel _navigationNativeBottomSheetViewModel;
        private Activity _activity;

        /// <summary>
        /// When true, dismissing a ShowAlertAsync alert finishes the activity instead of completing
        /// the alert's task.
        /// </summary>
        public bool IsAutoDismiss { get; set; }
        public void Initialize(Activity activity)
        {
            _activity = activity;
            _popups = new List<Android.Views.View>();
            _progressPopup = null;
        }

        public void ShowPopup<T>(Func<T> pageInstanceCreator) where T : VisualElement
        {
            // The progress dialog is created on the first popup and reused afterwards;
            // ShowProgressPopup does nothing until then.
            _progressPopup = _progressPopup ?? new DralevikProgress(_activity);
            if (_activity is null)
            {
                return;
            }
            
            var pageInstance = pageInstanceCreator.Invoke();

            var screenInstance = (VisualElement)pageInstance;
            double dx = 0;
            double dy = 0;
            // FromPixels divides by the screen density, and on older Android versions the height
            // drops the bottom inset. For example, a 1080×2340 px decor view at density 2.75 with
            // a 126 px inset gives about 392.7 × 805.1.
            double dw = ContextExtensions.FromPixels(_activity, _activity.Window?.DecorView.Width ?? 0);
            var dh = ContextExtensions.FromPixels(_activity, (_activity.Window?.DecorView.Height - GetLayoutBottomDelta()) ?? 0f);
            screenInstance.Layout(new Rectangle(dx, dy, dw, dh));

            var renderer = Xamarin.Forms.Platform.Android.Platform.CreateRendererWithContext(pageInstance, _activity);
            // The renderer's native view is what gets tracked and added, so removing the overlay
            // later needs only this view.
            _popups.Add(renderer.View);

            var content = (FrameLayout)_activity.FindViewById(Android.Resource.Id.Content);
            // Added views stack above the existing content, so later popups cover earlier ones.
            content.AddView(renderer.View);

            if (pageInstance is NavigationNativeBottomSheet navNativeBottomSheet)
            {
                if (navNativeBottomSheet.BindingContext is NavigationNativeBottomSheetViewModel navigationNativeBottomSheetViewModel)
                {
                    _navigationNativeBottomSheetViewModel = navigationNativeBottomSheetViewModel;
                }
            }
        }

        public async Task<PopupResult> ShowPopupWithResult<T>(Func<T> pageInstanceCreator, TaskCompletionSource<PopupResult> tcs) where T : VisualElement
        {
            _progressPopup = _progressPopup ?? new DralevikProgress(_activity);
            if (_activity is null)
            {
                // Without an activity, the method reports Ok without showing anything.
                return PopupResult.Ok;
            }
          
           var pageInstance = pageInstanceCreator.Invoke();

           var screenInstance = (VisualElement)pageInstance;
           double dx = 0;
           double dy = 0;
           double dw = ContextExtensions.FromPixels(_activity, _activity.Window?.DecorView.Width ?? 0);
           var dh = ContextExtensions.FromPixels(_activity, (_activity.Window?.DecorView.Height - GetLayoutBottomDelta()) ?? 0f);
           screenInstance.Layout(new Rectangle(dx, dy, dw, dh));

           var renderer = Xamarin.Forms.Platform.Android.Platform.CreateRendererWithContext(pageInstance, _activity);
           _popups.Add(renderer.View);

           var content = (FrameLayout)_activity.FindViewById(Android.Resource.Id.Content);
           content.AddView(renderer.View);
           
           // The caller owns tcs and must complete it. This method never removes the overlay, so
           // it stays until it is closed separately.
           var result = await tcs.Task;
           return result;
        }

        /// <summary>
        /// When a bottom sheet is active, back goes within its stack, or else the activity is
        /// finished. Otherwise the newest popup is closed, and the activity is finished once none
        /// remain.
        /// </summary>
        public void GoBack()
        {
            if (_navigationNativeBottomSheetViewModel?.NavigationService != null)
            {
                var hasNavigationPages = _navigationNativeBottomSheetViewModel.NavigationService.NavigationStack?.Count() > 1;
                //if we have navigation pages registered for, use the native backpress
                if (hasNavigationPages)
                {
                    _navigationNativeBottomSheetViewModel.BackCommand?.Execute(this);
                    return;
                }

                //in other case close the popup
                _activity.Finish();
            }
            else
            {
                // With no popups this passes -1. ClosePopupByIndexPosition then takes its else
                // branch and replaces the content view, and the activity finishes.
                ClosePopupByIndexPosition(_popups.Count - 1);

                //if no popup is displayed, close the activity
                if (!_popups.Any())
                {
                    _activity.Finish();
                }
            }
        }

        public void ClosePopupByIndexPosition(int position = 0)
        {
            if (_activity is null)
            {
                return;
            }

            // An index past the end, or an empty list, replaces the whole content view with an
            // empty LinearLayout instead of removing one overlay.
            if (_popups.Any() && _popups.Count > position)
            {
                var viewToClose = _popups.ElementAt(position);
                var content = (FrameLayout)_activity.FindViewById(Android.Resource.Id.Content);
                content.RemoveView(viewToClose);
                _popups.Remove(viewToClose);
            }
            else
            {
                _activity.SetContentView(new LinearLayout(_activity));
            }
        }

        public async Task ShowAlertAsync(string message, string title = null, string buttonText = null)
        {
            if (_progressPopup?.Dialog != null)
            {
                _progressPopup.Dismiss();
            }

            if (string.IsNullOrEmpty(message) || _activity is null || _activity.IsFinishing)
            {
                return;
            }

            _taskCompletionSource = new TaskCompletionSource<bool>();

            // The dialog is built in a runnable posted to the main looper, so callers need not be
            // on the UI thread. The task completes when the button is pressed, or on dismissal
            // when IsAutoDismiss is off.
            var alert = new Java.Lang.Runnable(() =>
            {
                var alertDialog = new AlertDialog.Builder(_activity).Create();
                alertDialog.SetTitle(title);
                alertDialog.SetMessage(message);
                alertDialog.SetButton(buttonText ?? Resources.AppResources.Ok, (c, ev) => _taskCompletionSource?.TrySetResult(true));
                alertDialog.Show();
                alertDialog.DismissEvent += OnAlertDismissEvent;
            });

            var handler = new Android.OS.Handler(Android.OS.Looper.MainLooper);
            handler.Post(alert);
            
            await _taskCompletionSource.Task;
        }

        public async Task<PopupResult> ShowPopupResultAlertAsync(string message, string title = null, string buttonText = null, string cancelButtonText = null)
        {
            if (_progressPopup?.Dialog != null)
            {
                _progressPopup.Dismiss();
            }

            // Without a usable activity, the result defaults to Ok.
            if (_activity is null || _activity.IsFinishing)
            {
                return PopupResult.Ok;
            }

            var tcs = new TaskCompletionSource<PopupResult>();

            var alert = new Java.Lang.Runnable(() =>
            {
                var alertDialog = new AlertDialog.Builder(_activity).Create();
                alertDialog.SetTitle(title);
                alertDialog.SetMessage(message);
                alertDialog.SetButton(buttonText ??  Resources.AppResources.Yes, (c, ev) => tcs.TrySetResult(PopupResult.Ok));
                alertDialog.SetButton2(cancelButtonText ?? Resources.AppResources.Cancel, (c, ev) => tcs.TrySetResult(PopupResult.Cancel));
                alertDialog.Show();
                // A dismissal with no button result set, for example from a back press, counts as
                // Cancel.
                alertDialog.DismissEvent += (c, ev) =>
                {
                    if (!tcs.Task.IsCompleted)
                    {
                        tcs.TrySetResult(PopupResult.Cancel);
                    }
                };
            });

            var handler = new Android.OS.Handler(Android.OS.Looper.MainLooper);
            handler.Post(alert);
            
            var result = await tcs.Task;

            return result;
        }

        void OnAlertDismissEvent(object sender, EventArgs e)
        {
            // With IsAutoDismiss set, the pending alert task is left incomplete unless the button
            // already completed it, and the activity finishes.
            if (IsAutoDismiss)
            {
                _activity?.Finish();
                return;
            }

            _taskCompletionSource?.TrySetResult(true);
        }

        public void ShowProgressPopup()
        {
            // Nothing is shown until a popup method has created the dialog, and a dialog that is
            // already added is not shown again.
            if (_activity is null || _progressPopup is null || _activity.IsFinishing || _progressPopup.IsAdded)
            {
                return;
            }

            var fm = _activity.GetFragmentManager();
            fm.BeginTransaction();
            _progressPopup.Show(fm, null);
        }

        public void HideProgressPopup()
        {
            _progressPopup?.Dismiss();
        }

        public void RedrawPopup(Size size)
        {
        }

        public void Dispose()
        {
            (_activity as Activity)?.Dispose();
            // Disposes the activity's .NET wrapper as well as the progress dialog.
            _progressPopup?.Dispose();
        }

        private float GetLayoutBottomDelta()
        {
            // From API 30 on, the delta is 0. Earlier versions use the stable bottom inset, or 0
            // when it cannot be read.
            var softButtonsBarHeight = Build.VERSION.SdkInt < BuildVersionCodes.R ? _activity.Window?.DecorView?.RootWindowInsets?.StableInsetBottom ?? 0 : 0;
            float bottomDelta = softButtonsBarHeight;

            return bottomDelta;
        }

    }
}
