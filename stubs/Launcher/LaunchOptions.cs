// The launcher's command line: the data folder, and the intent the app is started with (Android's
// launcher intent unless one of --view, --send, --notification is given).
using System;
using Android.Content;

namespace Launcher
{
    internal sealed class LaunchOptions
    {
        private string _viewUri;
        private string _sendText;
        private string _notificationPayload;
        private string _notificationId;
        private string _actionIdentifier;

        public string DataFolder { get; private set; }

        public bool ShowHelp { get; private set; }

        public static bool TryParse(string[] args, out LaunchOptions options, out string error)
        {
            options = new LaunchOptions();
            error = null;
            var intents = 0;

            for (var i = 0; i < args.Length; i++)
            {
                var name = args[i];
                if (name == "--help" || name == "-h")
                {
                    options.ShowHelp = true;
                    continue;
                }

                if (i + 1 >= args.Length)
                {
                    error = "missing value after " + name;
                    return false;
                }

                var value = args[++i];
                switch (name)
                {
                    case "--data":
                        options.DataFolder = value;
                        break;
                    case "--view":
                        if (!Uri.TryCreate(value, UriKind.Absolute, out _))
                        {
                            error = "--view needs an absolute URI: " + value;
                            return false;
                        }

                        options._viewUri = value;
                        intents++;
                        break;
                    case "--send":
                        options._sendText = value;
                        intents++;
                        break;
                    case "--notification":
                        options._notificationPayload = value;
                        intents++;
                        break;
                    case "--notification-id":
                        options._notificationId = value;
                        break;
                    case "--action-identifier":
                        options._actionIdentifier = value;
                        break;
                    default:
                        error = "unknown option " + name;
                        return false;
                }
            }

            if (intents > 1)
            {
                error = "give at most one of --view, --send, --notification";
                return false;
            }

            if (options._notificationPayload == null && (options._notificationId != null || options._actionIdentifier != null))
            {
                error = "--notification-id and --action-identifier go with --notification";
                return false;
            }

            return true;
        }

        /// <summary>The intent Android would start the app with for these options.</summary>
        public Intent CreateIntent(Context context, AppPackage package)
        {
            if (_viewUri != null)
            {
                return new Intent(Intent.ActionView, Android.Net.Uri.Parse(_viewUri));
            }

            if (_sendText != null)
            {
                return new Intent(Intent.ActionSend)
                    .SetType("text/plain")
                    .PutExtra(Intent.ExtraText, _sendText);
            }

            if (_notificationPayload != null)
            {
                // A notification's tap opens the main activity with the notification's extras.
                var intent = new Intent(context, package.MainActivityType)
                    .AddFlags(ActivityFlags.ClearTop | ActivityFlags.NewTask);
                if (_notificationId != null)
                {
                    intent.PutExtra("notificationId", _notificationId);
                }

                if (_actionIdentifier != null)
                {
                    intent.PutExtra("actionIdentifier", _actionIdentifier);
                }

                return intent.PutExtra("payload", _notificationPayload);
            }

            // The launcher's own intent: MAIN, for the main activity, in a new task.
            return new Intent(context, package.MainActivityType) { Action = Intent.ActionMain }
                .AddFlags(ActivityFlags.NewTask);
        }
    }
}
