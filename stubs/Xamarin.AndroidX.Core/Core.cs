// Stand-in for Xamarin.AndroidX.Core: the notification builder fills an Android.App.Notification;
// whether the app's notifications are on is the device's setting (Android.App.NotificationManager);
// permissions the app declares are granted; this host has no fingerprint hardware.
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;

namespace AndroidX.Core.App
{
    public class NotificationCompat : Java.Lang.Object
    {
        public class Style : Java.Lang.Object
        {
        }

        public class BigTextStyle : Style
        {
            public string Text { get; private set; }

            public BigTextStyle BigText(string cs)
            {
                Text = cs;
                return this;
            }
        }

        public class Builder : Java.Lang.Object
        {
            private readonly Notification _notification = new Notification();

            public Builder(Context context)
            {
            }

            public int SmallIcon { get; private set; }

            public Android.Net.Uri Sound { get; private set; }

            public bool AutoCancel { get; private set; }

            public Style NotificationStyle { get; private set; }

            public Android.Graphics.Bitmap LargeIcon { get; private set; }

            public Builder SetContentIntent(PendingIntent intent)
            {
                _notification.ContentIntent = intent;
                return this;
            }

            public Builder SetSmallIcon(int icon)
            {
                SmallIcon = icon;
                return this;
            }

            public Builder SetContentTitle(string title)
            {
                _notification.Title = title;
                return this;
            }

            public Builder SetContentText(string text)
            {
                _notification.Text = text;
                return this;
            }

            public Builder SetSound(Android.Net.Uri sound)
            {
                Sound = sound;
                return this;
            }

            public Builder SetAutoCancel(bool autoCancel)
            {
                AutoCancel = autoCancel;
                return this;
            }

            public Builder SetChannelId(string channelId)
            {
                _notification.ChannelId = channelId;
                return this;
            }

            public Builder SetStyle(Style style)
            {
                NotificationStyle = style;
                return this;
            }

            public Builder SetLargeIcon(Android.Graphics.Bitmap icon)
            {
                LargeIcon = icon;
                return this;
            }

            /// <summary>
            /// Returns the notification with only content intent, title, text and channel set;
            /// small icon, sound, auto-cancel, style and large icon stay on the builder, while the
            /// library writes them all into what it builds.
            /// </summary>
            public Notification Build() => _notification;
        }
    }

    public sealed class NotificationManagerCompat : Java.Lang.Object
    {
        private readonly NotificationManager _notificationManager;

        private NotificationManagerCompat(NotificationManager notificationManager)
        {
            _notificationManager = notificationManager;
        }

        public static NotificationManagerCompat From(Context context) => new NotificationManagerCompat(NotificationManager.FromContext(context));

        /// <summary>The device's setting for the app's notifications, as the notification manager has it.</summary>
        public bool AreNotificationsEnabled() => _notificationManager.AreNotificationsEnabled();
    }

    public class ActivityCompat : AndroidX.Core.Content.ContextCompat
    {
        /// <summary>
        /// Empty here: no dialog is shown and no OnRequestPermissionsResult reaches the activity,
        /// as the library would deliver.
        /// </summary>
        public static void RequestPermissions(Activity activity, string[] permissions, int requestCode)
        {
        }
    }
}

namespace AndroidX.Core.Content
{
    public class ContextCompat : Java.Lang.Object
    {
        /// <summary>A permission is granted when the app's manifest declares it, as for install-time permissions.</summary>
        public static Permission CheckSelfPermission(Context context, string permission)
        {
            var manifest = Android.App.Application.Context.PackageManager.GetPackageInfo(context.PackageName, 0).RequestedPermissions;
            return manifest.Contains(permission) ? Permission.Granted : Permission.Denied;
        }
    }
}

namespace AndroidX.Core.Hardware.Fingerprint
{
    public sealed class FingerprintManagerCompat : Java.Lang.Object
    {
        private FingerprintManagerCompat()
        {
        }

        public static FingerprintManagerCompat From(Context context) => new FingerprintManagerCompat();

        public bool IsHardwareDetected => false;

        public bool HasEnrolledFingerprints => false;
    }
}

namespace AndroidX.Core.Content.Res
{
    public sealed class ResourcesCompat : Java.Lang.Object
    {
    }
}
