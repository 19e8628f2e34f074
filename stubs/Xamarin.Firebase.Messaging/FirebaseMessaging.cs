// Stand-in for Xamarin.Firebase.Messaging: the FCM registration token of this install (made once and
// kept in the app's data folder), the messaging service base and remote messages carrying their data.
using System;
using System.Collections.Generic;
using System.IO;
using Android.App;

namespace Firebase.Messaging
{
    public sealed class FirebaseMessaging : Java.Lang.Object
    {
        private FirebaseMessaging()
        {
        }

        public static FirebaseMessaging Instance { get; } = new FirebaseMessaging();

        public Android.Gms.Tasks.Task GetToken()
        {
            var source = new Android.Gms.Tasks.TaskCompletionSource();
            var file = Path.Combine(Application.Context.ApplicationInfo.DataDir, "fcm_token");
            if (!File.Exists(file))
            {
                var bytes = new byte[96];
                using (var random = System.Security.Cryptography.RandomNumberGenerator.Create())
                {
                    random.GetBytes(bytes);
                }

                var token = Convert.ToBase64String(bytes).Replace('+', '-').Replace('/', '_').TrimEnd('=');
                File.WriteAllText(file, token.Substring(0, 22) + ":APA91b" + token.Substring(22));
            }

            source.SetResult(new Java.Lang.String(File.ReadAllText(file).Trim()));
            return source.Task;
        }
    }

    public class FirebaseMessagingService : Service
    {
        public virtual void OnNewToken(string p0)
        {
        }

        public virtual void OnMessageReceived(RemoteMessage message)
        {
        }
    }

    public sealed class RemoteMessage : Java.Lang.Object
    {
        public RemoteMessage(IDictionary<string, string> data)
        {
            Data = new Dictionary<string, string>(data);
        }

        public IDictionary<string, string> Data { get; }
    }
}
