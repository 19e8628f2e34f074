/*
 * Asks the user to turn on push notifications, with all texts taken from resources in the
 * constructor. When the popup closes with Ok, it tries to register the device and opens the app's
 * settings if registration fails. On either result it stores the current UTC time as this popup's
 * last close date in shared preferences.
 */
using Dralevik.Mobile.Helpers;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Interfaces.Platform;
using Dralevik.Mobile.Resources;
using Dralevik.Mobile.Services;
using System;
using Xamarin.Forms;
using DependencyService = Dralevik.Mobile.Services.DependencyService;

namespace Dralevik.Mobile.ViewModels.Popups
{
    public class EnableNotificationsPopupViewModel : BasePopupViewModel<Enums.PopupResult>
    {
        private string _title;
        private string _message;
        private string _okButtonText;
        private string _cancelButtonText;

        private ISharedPreferences SharedPreferences => DependencyService.Container.Resolve<ISharedPreferences>();

        private IDevicePushNotificationManager DevicePushNotificationManager => DependencyService.Container.Resolve<IDevicePushNotificationManager>();

        public string Title
        {
            get => _title;
            set { SetField(ref _title, value); }
        }

        public string Message
        {
            get => _message;
            set { SetField(ref _message, value); }
        }

        public string OkButtonText
        {
            get => _okButtonText;
            set { SetField(ref _okButtonText, value); }
        }

        public string CancelButtonText
        {
            get => _cancelButtonText;
            set { SetField(ref _cancelButtonText, value); }
        }

        public EnableNotificationsPopupViewModel()
        {
            Title = AppResources.OnboardingEnableNotificationsTitle;
            Message = AppResources.OnboardingEnableNotificationsMessageText;
            OkButtonText = AppResources.OnboardingEnableNotificationsAcceptButton;
            CancelButtonText = AppResources.NotNowTextButton;
            // Tapping outside the popup also closes it.
            CloseWhenOverlayIsClicked = true;
        }

        /// <summary>
        /// The popup is closed first, then registration is awaited; because this is async void,
        /// failures are not seen by the caller.
        /// </summary>
        protected override async void ClosePopup(Enums.PopupResult popupResult)
        {
            base.ClosePopup(popupResult);
            if (popupResult == Enums.PopupResult.Ok)
            {
                var isDeviceRegistered = await DevicePushNotificationManager.RegisterDeviceForPushAsync();
                if (!isDeviceRegistered)
                {
                    // When registration reports false, the launcher opens this application's
                    // settings screen.
                    await DependencyService.Container.Resolve<IApplicationLauncher>().OpenApplicationSettingsAsync();
                }
                // The timestamp is written on both branches, and here only after registration and
                // any settings launch have finished.
                SharedPreferences.LastRegularPushPopupClosedDate = DateTime.UtcNow;
            }
            else
            {
                SharedPreferences.LastRegularPushPopupClosedDate = DateTime.UtcNow;
            }
        }
    }
}
