/*
 * Posts local notifications on the "local_notifications_channel" channel after a delay. Each
 * notification is tagged with its category id, so that Cancel can find it again by category.
 * Action items are registered per category, and the first registration for a category is kept.
 */
using Android;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Service.Notification;
using AndroidX.Core.App;
using AndroidX.Core.Content;
using Java.Util;
using Dralevik.Mobile.Droid.Helpers;
using Dralevik.Mobile.Helpers;
using Dralevik.Mobile.Interfaces.Platform;
using Dralevik.Mobile.Models;
using Dralevik.Mobile.Services;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dralevik.Mobile.Droid.Platform
{
    public class LocalNotificationService : ILocalNotificationService
    {
        private Context _context => Android.App.Application.Context;
        /// <summary>
        /// Maps each category id to the action items registered for it.
        /// </summary>
        private readonly Dictionary<string, NotificationActionItem[]> _actionItems;
        /// <summary>
        /// A Handler created without an explicit looper binds to the looper of the thread that
        /// constructs this service; delayed posts run on that thread.
        /// </summary>
        private readonly Handler handler = new Handler();

        public LocalNotificationService()
        {
            _actionItems = new Dictionary<string, NotificationActionItem[]>();
        }

        public void SetupActionItemsForNotification(string categoryId, params NotificationActionItem[] actionItems)
        {
            // A second registration for the same category is ignored, not merged or replaced.
            if (!_actionItems.ContainsKey(categoryId))
            {
                _actionItems.Add(categoryId, actionItems);
            }
        }

        public void ScheduleNotification(string categoryId, string title, string message, string serializedPayload, long scheduleInSeconds = 1)
        {
            // The notification and its id are built immediately and only posted when the delay
            // ends, so the title, message and payload are fixed at the time of scheduling.
            var (builder, notificationId) = ServiceHelper.CreateNotification(_context, "local_notifications_channel", title, message, serializedPayload, PendingIntentFlags.UpdateCurrent | PendingIntentFlags.Immutable, categoryId);

            handler.PostDelayed(() =>
            {
                var notificationManager = NotificationManager.FromContext(_context);
                // The default delay of 1 second becomes 1000 ms; a value of 0 posts right away. The
                // category is the notification's tag, so Cancel finds it by category.
                notificationManager.Notify(categoryId, notificationId, builder.Build());
            }, scheduleInSeconds * 1000);
        }

        public void Cancel(string categoryId)
        {
            var notificationManager = NotificationManager.FromContext(_context);
            // Active notifications are read once, before the version check.
            var notifications = notificationManager.GetActiveNotifications();

            if (Build.VERSION.SdkInt >= BuildVersionCodes.O)
            {
                // Only the first active notification of this category on the local channel is
                // cancelled; before Android O nothing is cancelled.
                var notification = notifications?.FirstOrDefault(sbn => sbn.Tag == categoryId && (sbn.Notification.ChannelId?.Equals("local_notifications_channel") ?? false));
                if (notification != null)
                {
                    notificationManager.Cancel(categoryId, notification.Id);
                }
            }
        }
    }
}
