// Stand-in for Xamarin.AndroidX.Browser: a Custom Tabs intent opens its address as a VIEW intent.
using Android.Content;

namespace AndroidX.Browser.CustomTabs
{
    public class CustomTabsIntent : Java.Lang.Object
    {
        private CustomTabsIntent(Intent intent)
        {
            Intent = intent;
        }

        public Intent Intent { get; }

        public void LaunchUrl(Context context, Android.Net.Uri url)
        {
            Intent.SetData(url);
            context.StartActivity(Intent);
        }

        public class Builder : Java.Lang.Object
        {
            /// <summary>
            /// Both setters put string extras, where the library puts a boolean and an int.
            /// </summary>
            private readonly Intent _intent = new Intent(Intent.ActionView);

            public Builder AddDefaultShareMenuItem()
            {
                _intent.PutExtra("android.support.customtabs.extra.SHARE_MENU_ITEM", "true");
                return this;
            }

            public Builder SetShowTitle(bool showTitle)
            {
                _intent.PutExtra("android.support.customtabs.extra.TITLE_VISIBILITY", showTitle ? "1" : "0");
                return this;
            }

            public CustomTabsIntent Build() => new CustomTabsIntent(_intent);
        }
    }
}
