/*
 * Registers the device's push token with the server, or holds it until a user is logged in. With
 * no user logged in, SendTokenToServerAsync keeps the token and appsFlyerUID in fields instead of
 * sending them. ContinueSendTokenToServerIfRequiredAsync later sends that pair once, then clears
 * it. IsSendTokenWaitingForContinue tells callers whether a pair is being held.
 */
using System.Threading.Tasks;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Log;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.Services.API;

namespace Dralevik.Mobile.Managers
{
    public class DevicePushNotificationManagerBase
    {
        private string _deviceToken;
        private string _appsFlyerUID;

        /// <summary>
        /// This is true from a logged-out SendTokenToServerAsync until the next
        /// ContinueSendTokenToServerIfRequiredAsync clears the fields.
        /// </summary>
        public bool IsSendTokenWaitingForContinue => !string.IsNullOrEmpty(_deviceToken);

        public async Task<bool> SendTokenToServerAsync(string deviceToken, string appsFlyerUID)
        {
            // This is the only path that returns false; a null or empty token is only logged.
            if (string.IsNullOrEmpty(deviceToken))
            {
                Logger.LogInfo($"Device registration for PUSH-notifications failed!");
                return false;
            }

            var authService = DependencyService.Container.Resolve<IAuthorizationService>();
            if (!await authService.CheckIsUserLoggedInAsync())
            {
                // A second deferred call overwrites the stored pair, so only the latest token is
                // sent later. Deferring still returns true.
                _deviceToken = deviceToken;
                _appsFlyerUID = appsFlyerUID;
                Logger.LogInfo($"Device registration for PUSH-notifications paused because of user didnt logged in yet : {deviceToken}");
                return true;
            }

            var notificationsService = DependencyService.Container.Resolve<NotificationAPIService>();
            var resp = await notificationsService.RegisterForPushNotificationsAsync(deviceToken, appsFlyerUID);
            DependencyService.Container.Resolve<AnalyticsService>().SetupDeviceToken(deviceToken);
            Logger.LogInfo($"Device registration for PUSH-notifications finished {(resp.Success ? "successfully" : "unsuccessfully")} : {deviceToken}");
            // This returns true even when resp.Success is false; the outcome shows only in the
            // log.
            return true;
        }

        public async Task<bool> ContinueSendTokenToServerIfRequiredAsync()
        {
            // With nothing stored it returns false and makes no network call.
            if (string.IsNullOrEmpty(_deviceToken))
            {
                return false;
            }

            var notificationsService = DependencyService.Container.Resolve<NotificationAPIService>();
            var resp = await notificationsService.RegisterForPushNotificationsAsync(_deviceToken, _appsFlyerUID);
            DependencyService.Container.Resolve<AnalyticsService>().SetupDeviceToken(_deviceToken);
            Logger.LogInfo($"Device registration for PUSH-notifications finished {(resp.Success ? "successfully" : "unsuccessfully")} : {_deviceToken}");

            // The fields are cleared whatever the registration result was, so a repeat call
            // returns false instead of registering again.
            _deviceToken = null;
            _appsFlyerUID = null;
            return true;
        }
    }
}
