// Stand-in for the Braze (Appboy) Android binding: the current user's profile, the push token and the
// custom events logged, kept in memory; Braze pushes are told apart by their "_ab" data key.
using System.Collections.Generic;
using Android.Content;
using Firebase.Messaging;

namespace Com.Appboy
{
    public class Appboy : Java.Lang.Object
    {
        private static Appboy _instance;
        private readonly List<KeyValuePair<string, Com.Braze.Models.Outgoing.BrazeProperties>> _events = new List<KeyValuePair<string, Com.Braze.Models.Outgoing.BrazeProperties>>();

        private Appboy()
        {
        }

        public AppboyUser CurrentUser { get; private set; } = new AppboyUser(null);

        public string PushToken { get; private set; }

        public IReadOnlyList<KeyValuePair<string, Com.Braze.Models.Outgoing.BrazeProperties>> CustomEvents
        {
            get
            {
                lock (_events)
                {
                    return _events.ToArray();
                }
            }
        }

        public static Appboy GetInstance(Context context) => _instance ?? (_instance = new Appboy());

        public void ChangeUser(string userId)
        {
            if (CurrentUser.UserId != userId)
            {
                CurrentUser = new AppboyUser(userId);
            }
        }

        /// <summary>
        /// Only keeps the token in memory; the real Braze SDK also registers it with Braze's
        /// servers so pushes can reach the device.
        /// </summary>
        public void RegisterAppboyPushMessages(string registrationId) => PushToken = registrationId;

        public void LogCustomEvent(string eventName) => LogCustomEvent(eventName, null);

        /// <summary>
        /// Records the event in memory only, for CustomEvents to read back; the real SDK queues it
        /// and sends it to Braze.
        /// </summary>
        public void LogCustomEvent(string eventName, Com.Braze.Models.Outgoing.BrazeProperties properties)
        {
            lock (_events)
            {
                _events.Add(new KeyValuePair<string, Com.Braze.Models.Outgoing.BrazeProperties>(eventName, properties));
            }
        }
    }

    public class AppboyUser : Java.Lang.Object
    {
        internal AppboyUser(string userId)
        {
            UserId = userId;
        }

        public string UserId { get; }

        public string Email { get; private set; }

        public string FirstName { get; private set; }

        public string LastName { get; private set; }

        public Enums.Gender Gender { get; private set; }

        public string DateOfBirth { get; private set; }

        public string Country { get; private set; }

        /// <summary>
        /// Every setter here stores its value and returns true; the real SDK can reject a value,
        /// such as a malformed email, and then returns false.
        /// </summary>
        public bool SetEmail(string email)
        {
            Email = email;
            return true;
        }

        public bool SetFirstName(string firstName)
        {
            FirstName = firstName;
            return true;
        }

        public bool SetLastName(string lastName)
        {
            LastName = lastName;
            return true;
        }

        public bool SetGender(Enums.Gender gender)
        {
            Gender = gender;
            return true;
        }

        public bool SetDateOfBirth(int year, Enums.Month month, int day)
        {
            DateOfBirth = year.ToString("D4") + "-" + (month.Ordinal() + 1).ToString("D2") + "-" + day.ToString("D2");
            return true;
        }

        public bool SetCountry(string country)
        {
            Country = country;
            return true;
        }
    }
}

namespace Com.Appboy.Enums
{
    public sealed class Gender : Java.Lang.Object
    {
        private readonly string _name;

        private Gender(string name)
        {
            _name = name;
        }

        public static Gender Male { get; } = new Gender("MALE");

        public static Gender Female { get; } = new Gender("FEMALE");

        public override string ToString() => _name;
    }

    public sealed class Month : Java.Lang.Object
    {
        private static readonly Month[] _values =
        {
            new Month(0, "JANUARY"), new Month(1, "FEBRUARY"), new Month(2, "MARCH"), new Month(3, "APRIL"),
            new Month(4, "MAY"), new Month(5, "JUNE"), new Month(6, "JULY"), new Month(7, "AUGUST"),
            new Month(8, "SEPTEMBER"), new Month(9, "OCTOBER"), new Month(10, "NOVEMBER"), new Month(11, "DECEMBER"),
        };

        private readonly int _ordinal;
        private readonly string _name;

        private Month(int ordinal, string name)
        {
            _ordinal = ordinal;
            _name = name;
        }

        public static Month[] Values() => (Month[])_values.Clone();

        public int Ordinal() => _ordinal;

        public override string ToString() => _name;
    }
}

namespace Com.Braze.Models.Outgoing
{
    public class BrazeProperties : Java.Lang.Object
    {
        private readonly Dictionary<string, string> _properties = new Dictionary<string, string>();

        public IReadOnlyDictionary<string, string> Properties => _properties;

        public BrazeProperties AddProperty(string key, string value)
        {
            _properties[key] = value;
            return this;
        }
    }
}

namespace Com.Braze.Push
{
    public class BrazeFirebaseMessagingService : FirebaseMessagingService
    {
        private const string BrazePushKey = "_ab";

        public static bool IsBrazePushNotification(RemoteMessage remoteMessage)
        {
            return remoteMessage?.Data != null && remoteMessage.Data.TryGetValue(BrazePushKey, out var flag) && flag == "true";
        }

        /// <summary>Shows a Braze push as a notification with its title and message.</summary>
        public static bool HandleBrazeRemoteMessage(Context context, RemoteMessage remoteMessage)
        {
            if (!IsBrazePushNotification(remoteMessage))
            {
                return false;
            }

            // Only the title and message are read; the real SDK also builds images, action buttons
            // and the tap's deep link from the payload.
            remoteMessage.Data.TryGetValue("t", out var title);
            remoteMessage.Data.TryGetValue("a", out var text);
            var notification = new Android.App.Notification { Title = title, Text = text };
            var manager = Android.App.NotificationManager.FromContext(context);
            var active = manager.GetActiveNotifications();
            manager.Notify(active.Length == 0 ? 1 : System.Linq.Enumerable.Max(active, n => n.Id) + 1, notification);
            return true;
        }
    }
}
