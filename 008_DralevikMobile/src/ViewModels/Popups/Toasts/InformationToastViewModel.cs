/*
 * Backs an information toast with a title, a description and one button, and reports its result
 * through CloseAction. The constructor that takes a complete action creates a timer with
 * DELAY_TIME, whose callback runs that action on the main thread and marks the toast completed.
 * The other constructor creates no timer. Pressing the button tracks a click by toast type, closes
 * the toast and runs the button action, while Cancel stops and disposes the timer.
 */
using System;
using System.Dynamic;
using System.Threading.Tasks;
using System.Windows.Input;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Helpers;
using Dralevik.Mobile.Services;
using MenuItem = Xamarin.Forms.MenuItem;

namespace Dralevik.Mobile.ViewModels.Popups.Toasts
{
    public class InformationToastViewModel : BaseToastViewModel
    {
        private ICommand _undoCommand;
        private Action _buttonAction;
        private Action _completeAction;
        private DralevikTimer _readyForCompleteNotificationAction;

        private string _title;
        private string _description;
        private string _buttonText;
        private string _popupPageName;
        public bool IsCompleted { get; private set; }
        public ICommand ButtonCommand => _undoCommand ?? (_undoCommand = new AsyncCommand(OnButtonCommand));
        public bool IsCanceled { get; set; }

        public string Title
        {
            get => _title;
            set => SetField(ref _title, value);
        }

        public string Description
        {
            get => _description;
            // The description is stored trimmed, and null stays null.
            set => SetField(ref _description, value?.Trim());
        }

        public string ButtonText
        {
            get => _buttonText;
            set => SetField(ref _buttonText, value);
        }

        public string PopupPageName
        {
            get => _popupPageName;
            set => SetField(ref _popupPageName, value);
        }

        public InformationToastType ToastType { get; }
        public int AdditionalTranslationY { get; }
        public bool IsShadowOverlayEnabled { get; }

        /// <summary>
        /// This constructor takes placement and overlay options but creates no timer, so
        /// IsCompleted is set only by the button.
        /// </summary>
        public InformationToastViewModel(InformationToastType toastType, Action buttonAction = null, int additionalTranslationY = 0, bool enableIsShadowOverlayEnabled = false) : base(DELAY_TIME)
        {
            ToastType = toastType;
            AdditionalTranslationY = additionalTranslationY;
            IsShadowOverlayEnabled = enableIsShadowOverlayEnabled;
            _buttonAction = buttonAction;
        }

        public InformationToastViewModel(InformationToastType toastType, Action buttonAction, Action completeAction = null) : base(DELAY_TIME)
        {
            ToastType = toastType;
            _buttonAction = buttonAction;
            _completeAction = completeAction;

            // The callback is marshalled to the main thread before it runs the complete action and
            // sets IsCompleted.
            _readyForCompleteNotificationAction = new DralevikTimer(c => 
            {
                DeviceExtensions.InvokeOnMainThreadIfRequired(() =>
                {
                    _completeAction?.Invoke();
                    IsCompleted = true;
                });
            }, DELAY_TIME, 0, true);

        }

        public void UpdatePageName()
        {
            // A non-empty PopupPageName wins. Otherwise Deleted gives delete_toaster, and every
            // other type gives mute_toaster.
            PageName = !string.IsNullOrEmpty(PopupPageName) ? PopupPageName : ToastType == InformationToastType.Deleted ? "delete_toaster" : "mute_toaster";
        }

        public override void Cancel()
        {
            IsCanceled = true;
            // The null-conditional calls cover the constructor that creates no timer.
            _readyForCompleteNotificationAction?.Pause();
            _readyForCompleteNotificationAction?.Stop();
            _readyForCompleteNotificationAction?.Dispose();
        }

        Task OnButtonCommand()
        {
            // Each type tracks its own event: Muted and Unmuted both track close_mute, and any
            // unlisted type tracks cross.
            switch (ToastType)
            {
                case InformationToastType.Deleted:
                    TrackClickEvent("undo");
                    break;
                case InformationToastType.Muted:
                case InformationToastType.Unmuted:
                    TrackClickEvent("close_mute");
                    break;
                default:
                    TrackClickEvent("cross");
                    break;
            }

            // The toast closes before the button action runs, and only then is it marked
            // completed.
            CloseAction?.Invoke(PopupResult.AutoClose);
            _buttonAction?.Invoke();
            IsCompleted = true;
            // All the work here is synchronous, so an already finished task is returned.
            return Task.CompletedTask;
        }
    }
}
