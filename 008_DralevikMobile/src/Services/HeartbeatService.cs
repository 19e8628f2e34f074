/*
 * Answers every silent push notification by logging a heartbeat analytics event, ignoring its
 * content.
 */
using Dralevik.Mobile.Interfaces;

namespace Dralevik.Mobile.Services
{
    public class HeartbeatService: ISilentPushNotificationSubscriber
    {
        public void HandleNotification(IPushModel data)
        {
            AnalyticsService.Instance.LogAloomaEvent("heartbeat", "mobile_app");
        }
    }
}
