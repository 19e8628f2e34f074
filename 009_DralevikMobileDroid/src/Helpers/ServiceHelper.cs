/*
 * Android notification helpers. They create a notification channel when the OS needs one, put a
 * service into the foreground with an ongoing notification, and build tap-to-open notifications
 * that launch MainActivity with extras. The second CreateNotification makes sure the channel
 * exists and then derives a new numeric ID from the notifications currently shown. It uses that ID
 * as the PendingIntent request code and returns it with the builder, so the caller should post the
 * notification under that same ID.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Media;
using Android.OS;
using Dralevik.Mobile.Resources;
using AndroidX.Core.App;
using System.Linq;
using Android.Service.Notification;
using static Android.OS.Build;

namespace Dralevik.Mobile.Droid.Helpers
{
    public static class ServiceHelper
    {
        #region -- Public helpers --

        public static void CreateNotificationChannelIfNeeded(Context context, string channelId)
        {
            // Notification channels exist only from API 26 (O). Older versions need none.
            if ((int) VERSION.SdkInt < (int) VersionCodes.O)
            {
                return;
            }

            var notificationManager = NotificationManager.FromContext(context);
            var channel = notificationManager.GetNotificationChannel(channelId);
            // The channel is created only when no channel with this ID exists yet.
            if (channel == null)
            {
                channel = CreateNotificationChannel(channelId);
                notificationManager.CreateNotificationChannel(channel);
            }
        }

        public static void RegisterForegroundService(Service service, int serviceId, Notification notification)
        {
            // On API 26 and later the service also calls StartForegroundService. The intent
            // targets MainActivity while MainActivity.Instance is set, and ExtensionActivity
            // otherwise.
            if ((int) VERSION.SdkInt >= (int) VersionCodes.O)
            {
                var runningService = Application.Context;
                var serviceIntent = new Intent(runningService, (MainActivity.Instance != null ? typeof(MainActivity) : typeof(ExtensionActivity)));
                service.StartForegroundService(serviceIntent);
            }

            // Runs on every API level with the caller's ID and notification.
            service.StartForeground(serviceId, notification);
        }

        public static Notification CreateNotification(Service service, string channelId)
        {

            // The Builder constructor that takes a channel ID exists only from API 26.
            var builder = (int)VERSION.SdkInt >= (int)VersionCodes.O
                ? new Notification.Builder(service, channelId)
                : new Notification.Builder(service);

            return builder
                .SetContentTitle(AppResources.ExtensionItemsProcessingText)
                .SetOngoing(true)
                .SetCategory(Notification.CategoryService)
                .Build();
        }

        public static (NotificationCompat.Builder builder, int nitifactionId) CreateNotification(Context context, string channelId, string title, string message, string serializedPayload, Android.App.PendingIntentFlags pendingIntentFlags, string actionExtra = null)
        {
            var intent = new Intent(context, typeof(Dralevik.Mobile.Droid.MainActivity));

            intent.AddFlags(ActivityFlags.ClearTop);
            intent.AddFlags(ActivityFlags.NewTask);
            // The "notificationId" extra carries the channel ID string, not the numeric ID
            // returned below.
            intent.PutExtra("notificationId", channelId);

            if (!string.IsNullOrEmpty(actionExtra))
            {
                intent.PutExtra("actionIdentifier", actionExtra);
            }

            if (serializedPayload != null)
            {
                intent.PutExtra("payload", serializedPayload);
            }

            CreateNotificationChannelIfNeeded(context, channelId);
            // The active notifications are read here to pick an ID that is not already in use.
            var notifications = NotificationManager.FromContext(context).GetActiveNotifications();
            if ((int) VERSION.SdkInt >= (int) VersionCodes.O)
            {
                // From API 26 on, notifications in "local_notifications_channel" are left out of
                // the ID calculation. ChannelId exists only from that level.
                notifications = notifications?.Where(sbn => sbn.Notification.ChannelId != "local_notifications_channel").ToArray();
            }
            // The new ID is one above the highest active ID. For example, active IDs 3 and 7 give
            // 8, while no active notifications, or a null array, give 20100.
            var activeNotifications = notifications?.Any() == true ? notifications.Max(sbn => sbn.Id) + 1 : 20100;

            // A different request code per notification keeps PendingIntents that differ only in
            // extras from replacing each other.
            var pendingIntent = PendingIntent.GetActivity(context, activeNotifications, intent, pendingIntentFlags);
            var builder = new NotificationCompat.Builder(context)
                .SetContentIntent(pendingIntent)
                .SetSmallIcon(Resource.Drawable.app_icon_notify)
                .SetContentTitle(title)
                .SetContentText(message)
                .SetSound(RingtoneManager.GetDefaultUri(RingtoneType.Notification))
                .SetAutoCancel(true)
                .SetChannelId(channelId);

            // Messages longer than 50 characters get BigTextStyle so the expanded notification
            // shows the full text. The message must be non-null.
            if (message.Length > 50)
            {
                builder.SetStyle(new NotificationCompat.BigTextStyle().BigText(message));
            }

            return (builder, activeNotifications);
        }

        #endregion

        #region -- Private helpers --

        private static NotificationChannel CreateNotificationChannel(string channelId)
        {
            // High importance lets the notification make sound and pop up. Private visibility
            // hides its content on a secure lock screen.
            var channel = new NotificationChannel(channelId, AppResources.Karma, NotificationImportance.High)
            {
                LightColor = (int)Color.Blue,
                LockscreenVisibility = NotificationVisibility.Private
            };
            return channel;
        }

        #endregion
    }
}
