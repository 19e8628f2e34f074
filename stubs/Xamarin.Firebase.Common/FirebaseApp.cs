// Stand-in for Xamarin.Firebase.Common: the default Firebase app of the process.
using Android.Content;

namespace Firebase
{
    public sealed class FirebaseApp : Java.Lang.Object
    {
        private static FirebaseApp _instance;

        private FirebaseApp(Context context)
        {
            ApplicationContext = context.ApplicationContext;
        }

        public Context ApplicationContext { get; }

        public static FirebaseApp InitializeApp(Context context) => _instance ?? (_instance = new FirebaseApp(context));
    }
}
