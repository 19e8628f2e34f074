// Stand-in for the chat SDK's messaging UI: the builder starts MessagingActivity with the engines and
// configurations it was given. The activity is declared as the SDK's manifest declares it, so it is
// part of the app's package.
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Syravo.Configurations;

namespace Syravo.Messaging
{
    [Android.App.Activity]
    public class MessagingActivity : AndroidX.AppCompat.App.AppCompatActivity
    {
        public static MessagingActivityBuilder Builder() => new MessagingActivityBuilder();
    }

    public class MessagingActivityBuilder : Java.Lang.Object
    {
        private readonly List<IEngine> _engines = new List<IEngine>();

        public IReadOnlyList<IEngine> Engines => _engines;

        public MessagingActivityBuilder WithEngines(params IEngine[] engines)
        {
            _engines.AddRange(engines.Where(e => e != null));
            return this;
        }

        public Intent Intent(Context context, params IConfiguration[] configurations)
        {
            var intent = new Intent(context, typeof(MessagingActivity));
            intent.PutExtra("syravo.messaging.engines", string.Join(",", _engines.Select(e => e.Id ?? e.GetType().Name)));
            intent.PutExtra("syravo.messaging.configurations", configurations.Length.ToString());
            return intent;
        }

        public void Show(Context context, params IConfiguration[] configurations) => context.StartActivity(Intent(context, configurations));
    }
}
