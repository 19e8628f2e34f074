/*
 * Registers the device for push notifications and reports success as a bool. Registration returns
 * false at once if Google Play services are unavailable. Otherwise it uses the token saved in
 * shared preferences, or fetches one from Firebase Messaging when none is saved. The token then
 * goes to the chat push provider and to AppsFlyer uninstall tracking, and finally to the server
 * together with the AppsFlyer UID through the base class. Any exception is tracked and turns into
 * false. The explicit interface members only forward to the matching base class members.
 */
using Android;
using Android.App;
using Android.Content;
using Android.Gms.Common;
using Android.Gms.Extensions;
using Android.OS;
using AndroidX.Core.App;
using AndroidX.Core.Content;
using Com.Appsflyer;
using Firebase.Messaging;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Interfaces.Platform;
using Dralevik.Mobile.Managers;
using Dralevik.Mobile.Services;
using System;
using System.Threading.Tasks;

namespace Dralevik.Mobile.Droid.Platform
{
    public class DevicePushNotificationManager : DevicePushNotificationManagerBase, IDevicePushNotificationManager
    {
        private Context Context => Android.App.Application.Context;

        bool IDevicePushNotificationManager.IsSendTokenWaitingForContinue => base.IsSendTokenWaitingForContinue;

        public async Task<bool> RegisterDeviceForPushAsync()
        {
            try
            {
                // Without Play services no token is fetched or sent.
                if (GoogleApiAvailability.Instance.IsGooglePlayServicesAvailable(Context) != ConnectionResult.Success)
                    return false;

                var deviceToken = DependencyService.Container.Resolve<Dralevik.Mobile.Interfaces.ISharedPreferences>().DeviceToken;
                // A Firebase token is requested, and the analytics event logged, only when no
                // token is stored yet.
                if (string.IsNullOrEmpty(deviceToken))
                {
                    Java.Lang.Object instanceIDResult = await FirebaseMessaging.Instance.GetToken();
                    deviceToken = instanceIDResult.ToString();
                    AnalyticsService.Instance.LogEvent("firebase_messaging_device_token");
                }

                // Each null-conditional step skips chat push registration when the chat instance
                // or its providers aren't available.
                Syravo.Chat.Chat.Instance?.Providers()?.PushNotificationsProvider()?.RegisterPushToken(deviceToken);
                AppsFlyerLib.Instance.UpdateServerUninstallToken(Context, deviceToken);
                return await SendTokenToServerAsync(deviceToken, AppsFlyerLib.Instance.GetAppsFlyerUID(Context));
            }
            catch (Exception exception)
            {
                AnalyticsService.TrackException(exception, nameof(RegisterDeviceForPushAsync));
                return false;
            }
        }

        public Task<bool> AreNotificationsAllowed()
        {
            // The synchronous notification-enabled check is wrapped in an already completed task.
            return Task.FromResult(NotificationManagerCompat.From(Context).AreNotificationsEnabled());
        }

        public void ClearAppBadgeCount()
        {
            NotificationManager notificationManager = (NotificationManager)Context.GetSystemService(Context.NotificationService);
            // The badge is cleared by cancelling all of the app's shown notifications, and only on
            // Android O and later; on older versions this does nothing.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.O && notificationManager != null)
            {
                notificationManager.CancelAll();
            }
        }

        Task<bool> IDevicePushNotificationManager.SendTokenToServerAsync(string deviceToken, string appsFlyerUID) => base.SendTokenToServerAsync(deviceToken, appsFlyerUID);

        Task<bool> IDevicePushNotificationManager.ContinueSendTokenToServerIfRequiredAsync() => base.ContinueSendTokenToServerIfRequiredAsync();
    }
}
