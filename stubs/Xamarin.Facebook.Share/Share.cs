// Stand-in for Xamarin.Facebook.Share: link content and the share and message dialogs. The Facebook
// and Messenger apps aren't installed here, so the dialogs can't show.
using Android.App;

namespace Xamarin.Facebook.Share.Model
{
    public class ShareLinkContent : Java.Lang.Object
    {
        private ShareLinkContent(string quote, Android.Net.Uri contentUrl)
        {
            Quote = quote;
            ContentUrl = contentUrl;
        }

        public string Quote { get; }

        public Android.Net.Uri ContentUrl { get; }

        public class Builder : Java.Lang.Object
        {
            private string _quote;
            private Android.Net.Uri _contentUrl;

            public Builder SetQuote(string quote)
            {
                _quote = quote;
                return this;
            }

            public Builder SetContentUrl(Android.Net.Uri contentUrl)
            {
                _contentUrl = contentUrl;
                return this;
            }

            public ShareLinkContent Build() => new ShareLinkContent(_quote, _contentUrl);
        }
    }
}

namespace Xamarin.Facebook.Share.Widget
{
    public class ShareDialog : Java.Lang.Object
    {
        public static bool CanShow(Java.Lang.Class contentType) => Android.App.Application.Context.PackageManager.GetLaunchIntentForPackage("com.facebook.katana") != null;

        public static void Show(Activity activity, Xamarin.Facebook.Share.Model.ShareLinkContent content)
        {
            activity.StartActivity(new Android.Content.Intent(Android.Content.Intent.ActionSend).SetPackage("com.facebook.katana").PutExtra(Android.Content.Intent.ExtraText, content.ContentUrl?.ToString()));
        }
    }

    public class MessageDialog : Java.Lang.Object
    {
        public static bool CanShow(Java.Lang.Class contentType) => Android.App.Application.Context.PackageManager.GetLaunchIntentForPackage("com.facebook.orca") != null;

        public static void Show(Activity activity, Xamarin.Facebook.Share.Model.ShareLinkContent content)
        {
            activity.StartActivity(new Android.Content.Intent(Android.Content.Intent.ActionSend).SetPackage("com.facebook.orca").PutExtra(Android.Content.Intent.ExtraText, content.ContentUrl?.ToString()));
        }
    }
}
