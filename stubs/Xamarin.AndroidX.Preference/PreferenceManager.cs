// Stand-in for Xamarin.AndroidX.Preference: the default preferences are the file
// "<package>_preferences", as on Android.
using Android.Content;

namespace AndroidX.Preference
{
    public class PreferenceManager : Java.Lang.Object
    {
        public static ISharedPreferences GetDefaultSharedPreferences(Context context)
        {
            return context.GetSharedPreferences(context.PackageName + "_preferences", FileCreationMode.Private);
        }
    }
}
