/*
 * Shared identifiers for Android notifications: channel ids, intent extra keys, a fixed local
 * notification id and an intent request code.
 */
namespace Dralevik.Mobile.Droid
{
    public static class PlatformConstants
    {
        public const string LocalNotificationsChannelId = "local_notifications_channel";
        public const string RemoteNotificationsChannelId = "push_notifications_channel";
        public const string ActionIdentifierExtraKey = "actionIdentifier";
        public const string NotificationIdExtraKey = "notificationId";
        public const string ChannelIdExtraKey = "notificationId";
        public const int LocalNotificationId = 20100;
        public const int IntentRequestCode = 5001;
    }
}
