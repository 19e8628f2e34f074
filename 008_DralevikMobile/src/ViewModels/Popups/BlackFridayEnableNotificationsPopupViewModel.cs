/*
 * Shows a prompt for turning on notifications and acts on two flags given at construction when the
 * user confirms. The internal flag switches the user's alert options on in the profile. The push
 * flag registers the device for push and opens the app settings screen when registration returns
 * false. The push flag alone picks both the button caption and the page name. Every close stores
 * the UTC close time in shared preferences, except when the Ok path throws.
 */
using System;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Interfaces.Managers;
using Dralevik.Mobile.Interfaces.Platform;
using Dralevik.Mobile.Resources;
using Dralevik.Mobile.Services;

namespace Dralevik.Mobile.ViewModels.Popups
{
    public class BlackFridayEnableNotificationsPopupViewModel : BasePopupViewModel<PopupResult>
    {
        private string _title;
        private string _message;
        private string _buttonText;

        private bool _needToTurnOnInternalNotifications;
        private bool _needToTurnOnPushNotifications;

        /// <summary>
        /// These services are resolved from the container on each access rather than held in
        /// fields.
        /// </summary>
        private IUserProfileManager UserProfileManager => DependencyService.Container.Resolve<IUserProfileManager>();
        private ISharedPreferences SharedPreferences => DependencyService.Container.Resolve<ISharedPreferences>();
        private IDevicePushNotificationManager DevicePushNotificationManager =>
            DependencyService.Container.Resolve<IDevicePushNotificationManager>();

        public string Title
        {
            get { return _title; }
            set { SetField(ref _title, value, nameof(Title)); }
        }

        public string Message
        {
            get { return _message; }
            set { SetField(ref _message, value, nameof(Message)); }
        }

        public string ButtonText
        {
            get { return _buttonText; }
            set { SetField(ref _buttonText, value, nameof(ButtonText)); }
        }

        public BlackFridayEnableNotificationsPopupViewModel(bool needToTurnOnPushNotifications,
                                                            bool needToTurnOnInternalNotifications)
        {
            _needToTurnOnInternalNotifications = needToTurnOnInternalNotifications;
            _needToTurnOnPushNotifications = needToTurnOnPushNotifications;

            Title = AppResources.BlackFridayPopupTitle;
            Message = AppResources.BlackFridayPopupDescription;
            CloseWhenOverlayIsClicked = true;

            // Only the push flag picks the caption, even when the internal flag is also set.
            ButtonText = needToTurnOnPushNotifications ? AppResources.AllowNotifications : AppResources.TurnOnNotifications;
        }

        public void UpdatePageName()
        {
            // When both flags are true the push flag wins, so the external name is used.
            PageName = _needToTurnOnPushNotifications
                ? "BF_Mobile_alerts_external"
                : "BF_Mobile_alerts_Internal";
        }

        protected override async void ClosePopup(PopupResult popupResult)
        {
            // The base close logic runs first, before any of the awaited work below starts.
            base.ClosePopup(popupResult);

            if (popupResult == PopupResult.Ok)
            {
                try
                {
                    if (_needToTurnOnInternalNotifications)
                    {
                        var userProfile = await UserProfileManager.GetUserProfileAsync();
                        // The six alert options and the push flag are set on the Clone result,
                        // which is then passed to UpdateUserProfileAsync. The object returned by
                        // GetUserProfileAsync is not written to here.
                        var userProfileCopy = userProfile.Clone();

                        userProfileCopy.AccountOptionAttributes.PersonalizedSalesAlertsMobile = true;
                        userProfileCopy.AccountOptionAttributes.SendBackInStockMobile = true;
                        userProfileCopy.AccountOptionAttributes.SendLowInStockMobile = true;

                        userProfileCopy.AccountOptionAttributes.PersonalizedSalesAlerts = true;
                        userProfileCopy.AccountOptionAttributes.SendBackInStock = true;
                        userProfileCopy.AccountOptionAttributes.SendLowInStock = true;

                        userProfileCopy.PushNotificationsEnabled = true;

                        await UserProfileManager.UpdateUserProfileAsync(userProfileCopy);
                    }

                    if (_needToTurnOnPushNotifications)
                    {
                        bool result = await DevicePushNotificationManager.RegisterDeviceForPushAsync();

                        // A false registration result opens the application settings screen
                        // instead of trying registration again.
                        if(!result)
                        {
                            await DependencyService.Container.Resolve<IApplicationLauncher>().OpenApplicationSettingsAsync();
                        }
                    }

                    // This line is reached only when both optional steps finish without throwing.
                    // An exception skips it, so no close date is stored for that attempt.
                    SharedPreferences.LastBlackFridayPopupClosedDate = DateTime.UtcNow;

                }
                catch (Exception ex)
                {
                    // Exceptions from the profile update, the registration or the settings launch
                    // are reported to analytics and not rethrown.
                    AnalyticsService.TrackException(ex);
                }
            }
            else
            {
                // Any result other than Ok records the close time at once, with no profile or
                // device changes.
                SharedPreferences.LastBlackFridayPopupClosedDate = DateTime.UtcNow;
            }
        }
    }
}
