// Stand-in for Xamarin.Auth.Presenters.XamarinAndroid: keeps the activity (and its saved state) that
// sign-in pages would be shown over.
namespace Xamarin.Auth.Presenters.XamarinAndroid
{
    public static class AuthenticationConfiguration
    {
        public static object Activity { get; private set; }

        public static object SavedInstanceState { get; private set; }

        public static void Init(object activity, object savedInstanceState)
        {
            Activity = activity;
            SavedInstanceState = savedInstanceState;
        }
    }
}
