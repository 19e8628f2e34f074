/*
 * Publish-subscribe contract for silent pushes: subscribers register per NotificationType and
 * receive IPushModel data, while Send takes a PushNotificationModel and returns a bool.
 */
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Models;

namespace Dralevik.Mobile.Interfaces
{
    public interface ISilentPushNotificationSubscriber
    {
        void HandleNotification(IPushModel data);
    }

    public interface ISilentPushNotificationsBroadcaster
    {
        bool Send(PushNotificationModel model);

        void Subscribe(ISilentPushNotificationSubscriber subscriber, NotificationType notificationType);

        void Unsubscribe(ISilentPushNotificationSubscriber subscriber, NotificationType notificationType);

        /// <summary>
        /// Drops every subscriber for one notification type.
        /// </summary>
        void UnsubscribeAll(NotificationType notificationType);
    }
}
