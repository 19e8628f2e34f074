// Stand-in for Mono.Android's notifications and dialogs. The notification manager keeps the
// channels and the notifications posted (active until cancelled) and has the device's setting for
// the app's notifications (on unless a test's own call switches it off); dialogs keep their texts
// and buttons and raise their events when shown, clicked or dismissed.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Service.Notification;

namespace Android.App
{
    public class Notification : Java.Lang.Object
    {
        public const string CategoryService = "service";

        public string ChannelId { get; set; }

        public string Title { get; set; }

        public string Text { get; set; }

        public string Category { get; set; }

        public bool Ongoing { get; set; }

        public PendingIntent ContentIntent { get; set; }

        public class Builder : Java.Lang.Object
        {
            private readonly Notification _notification = new Notification();

            public Builder(Context context)
            {
            }

            public Builder(Context context, string channelId)
            {
                _notification.ChannelId = channelId;
            }

            public Builder SetContentTitle(string title)
            {
                _notification.Title = title;
                return this;
            }

            public Builder SetOngoing(bool ongoing)
            {
                _notification.Ongoing = ongoing;
                return this;
            }

            public Builder SetCategory(string category)
            {
                _notification.Category = category;
                return this;
            }

            public Notification Build() => _notification;
        }
    }

    public class NotificationChannel : Java.Lang.Object
    {
        public NotificationChannel(string id, string name, NotificationImportance importance)
        {
            Id = id;
            Name = name;
            Importance = importance;
        }

        public string Id { get; }

        public string Name { get; }

        public NotificationImportance Importance { get; }

        public int LightColor { get; set; }

        public NotificationVisibility LockscreenVisibility { get; set; }
    }

    public enum NotificationImportance
    {
        None = 0,
        Min = 1,
        Low = 2,
        Default = 3,
        High = 4,
    }

    public enum NotificationVisibility
    {
        Secret = -1,
        Private = 0,
        Public = 1,
    }

    public class NotificationManager : Java.Lang.Object
    {
        internal static readonly NotificationManager Instance = new NotificationManager();

        private readonly Dictionary<string, NotificationChannel> _channels = new Dictionary<string, NotificationChannel>();
        private readonly Dictionary<(string Tag, int Id), Notification> _active = new Dictionary<(string Tag, int Id), Notification>();

        public static NotificationManager FromContext(Context context) => (NotificationManager)context.GetSystemService(Context.NotificationService);

        /// <summary>The device's setting for the app's notifications (Settings, Apps, Notifications): on unless a test's own call switches it off.</summary>
        public static bool NotificationsEnabledSetting { get; set; } = true;

        public bool AreNotificationsEnabled() => NotificationsEnabledSetting;

        public NotificationChannel GetNotificationChannel(string channelId)
        {
            lock (_channels)
            {
                return _channels.TryGetValue(channelId, out var channel) ? channel : null;
            }
        }

        public void CreateNotificationChannel(NotificationChannel channel)
        {
            lock (_channels)
            {
                // A channel whose id already exists is replaced whole in this stub, unlike
                // Android, which keeps the existing channel and changes only some of its fields,
                // such as its name and description.
                _channels[channel.Id] = channel;
            }
        }

        public void Notify(int id, Notification notification) => Notify(null, id, notification);

        /// <summary>A notification is known by its tag and id together, as on Android.</summary>
        public void Notify(string tag, int id, Notification notification)
        {
            // This stub keeps every notification posted, even when NotificationsEnabledSetting is
            // off or its channel was never created, unlike Android 8 and later, which posts it in
            // neither case.
            lock (_active)
            {
                _active[(tag, id)] = notification;
            }
        }

        public void Cancel(int id) => Cancel(null, id);

        public void Cancel(string tag, int id)
        {
            lock (_active)
            {
                _active.Remove((tag, id));
            }
        }

        public void CancelAll()
        {
            lock (_active)
            {
                _active.Clear();
            }
        }

        public StatusBarNotification[] GetActiveNotifications()
        {
            lock (_active)
            {
                return _active.OrderBy(n => n.Key.Id).Select(n => new StatusBarNotification(n.Key.Tag, n.Key.Id, n.Value)).ToArray();
            }
        }
    }

    [Flags]
    public enum PendingIntentFlags
    {
        UpdateCurrent = 0x08000000,
        Immutable = 0x04000000,
        OneShot = 0x40000000,
    }

    public sealed class PendingIntent : Java.Lang.Object
    {
        private PendingIntent(int requestCode, Intent intent, PendingIntentFlags flags)
        {
            RequestCode = requestCode;
            Intent = intent;
            Flags = flags;
        }

        public int RequestCode { get; }

        public Intent Intent { get; }

        public PendingIntentFlags Flags { get; }

        /// <summary>
        /// Each call gives a new PendingIntent with no check of its flags in this stub, unlike
        /// Android, which gives back the matching one for an equal intent and request code, and
        /// throws for apps targeting Android 12 or later when neither Immutable nor Mutable is set.
        /// </summary>
        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags) => new PendingIntent(requestCode, intent, flags);
    }

    public class Dialog : Java.Lang.Object, IDialogInterface
    {
        private Android.Views.Window _window;

        public Dialog(Context context)
        {
            Context = context;
        }

        public Context Context { get; }

        public Android.Views.Window Window => _window ?? (_window = new Android.Views.Window(Context));

        public bool IsShowing { get; private set; }

        public event EventHandler DismissEvent;

        public virtual void Show() => IsShowing = true;

        public void Dismiss()
        {
            if (IsShowing)
            {
                IsShowing = false;
                DismissEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Cancel only dismisses in this stub, unlike Android, which also runs the dialog's cancel
        /// listener.
        /// </summary>
        public void Cancel() => Dismiss();
    }

    public class AlertDialog : Dialog
    {
        private readonly Dictionary<int, EventHandler<DialogClickEventArgs>> _buttons = new Dictionary<int, EventHandler<DialogClickEventArgs>>();

        protected AlertDialog(Context context) : base(context)
        {
        }

        public string Title { get; private set; }

        public string Message { get; private set; }

        public void SetTitle(string title) => Title = title;

        public void SetMessage(string message) => Message = message;

        /// <summary>
        /// The button text is dropped in this stub, unlike Android, where it is the label the
        /// button shows.
        /// </summary>
        public void SetButton(string text, EventHandler<DialogClickEventArgs> handler) => _buttons[(int)DialogButtonType.Positive] = handler;

        public void SetButton2(string text, EventHandler<DialogClickEventArgs> handler) => _buttons[(int)DialogButtonType.Negative] = handler;

        /// <summary>What a tap on a button does: its handler runs, then the dialog closes.</summary>
        public void Click(DialogButtonType which)
        {
            if (_buttons.TryGetValue((int)which, out var handler))
            {
                handler?.Invoke(this, new DialogClickEventArgs((int)which));
            }

            Dismiss();
        }

        public class Builder : Java.Lang.Object
        {
            private readonly Context _context;

            public Builder(Context context)
            {
                _context = context;
            }

            public AlertDialog Create() => new AlertDialog(_context);
        }
    }

    public enum DialogButtonType
    {
        Negative = -2,
        Positive = -1,
    }

    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which)
        {
            Which = which;
        }

        public int Which { get; }
    }
}

namespace Android.Service.Notification
{
    public class StatusBarNotification : Java.Lang.Object
    {
        internal StatusBarNotification(string tag, int id, Android.App.Notification notification)
        {
            Tag = tag;
            Id = id;
            Notification = notification;
        }

        public string Tag { get; }

        public int Id { get; }

        public Android.App.Notification Notification { get; }
    }
}
