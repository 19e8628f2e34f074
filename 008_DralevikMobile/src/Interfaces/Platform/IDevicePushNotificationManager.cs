/*
 * Declares push operations that return Task<bool>: sending a device token with a second
 * identifier, continuing a send flagged by IsSendTokenWaitingForContinue, registration and a
 * permission check, plus badge clearing.
 */
using System.Threading.Tasks;

namespace Dralevik.Mobile.Interfaces.Platform
{
    public interface IDevicePushNotificationManager
    {
        bool IsSendTokenWaitingForContinue { get; }

        Task<bool> SendTokenToServerAsync(string deviceToken, string appsFlyerUID);

        Task<bool> ContinueSendTokenToServerIfRequiredAsync();

        Task<bool> RegisterDeviceForPushAsync();

        Task<bool> AreNotificationsAllowed();

        void ClearAppBadgeCount();
    }
}
