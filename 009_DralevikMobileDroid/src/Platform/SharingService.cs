/*
 * Shares text and a URL through the chosen social service and returns whether a share screen could
 * be opened, not whether the user finished sharing. Intent-based services return false when
 * Android finds no activity to handle the intent. The Facebook dialog services return false when
 * the dialog can't show link content. Every result is already complete when the task is returned.
 */
using Android.Content;
using Android.Net;
using Newtonsoft.Json;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Interfaces.Services;
using System;
using System.Threading.Tasks;
using Xamarin.Facebook.Share.Model;
using Xamarin.Facebook.Share.Widget;

namespace Dralevik.Mobile.Droid.Platform
{
    public class SharingService : ISharingService
    {
        public Task<bool> ShareData(SocialService service, string text, string url)
        {
            // Services without a case, and any unknown value, leave this false.
            var shareResult = false;
            switch (service)
            {
                case SocialService.Email:
                    // Email puts the text and URL in one body, separated by a blank line.
                    shareResult = ShareViaEmail(text + "\n\n" + url);
                    break;
                case SocialService.Facebook:
                    shareResult = ShareViaFacebook(text, url);
                    break;
                case SocialService.Twitter:
                    shareResult = ShareViaTwitter(text, url);
                    break;
                case SocialService.FacebookMessenger:
                    shareResult = ShareViaFacebookMessenger(text, url);
                    break;
                case SocialService.Whatsapp:
                    shareResult = ShareViaWhatsappMessenger(text, url);
                    break;
            }
            return Task.FromResult(shareResult);
        }

        private bool ShareViaEmail(string messageBody)
        {
            // ACTION_SENDTO with a bare "mailto:" URI limits the choices to email apps, and the
            // chooser is shown with an empty title.
            var intent = new Intent(Intent.ActionSendto, Android.Net.Uri.Parse("mailto:"));
            intent.PutExtra(Intent.ExtraText, messageBody);
            try
            {
                MainActivity.Instance.StartActivity(Intent.CreateChooser(intent, string.Empty));
            }
            catch (ActivityNotFoundException ex)
            {
                return false;
            }
            return true;
        }

        private bool ShareViaFacebook(string text, string url)
        {
            var content = new ShareLinkContent.Builder();
            content.SetQuote(text);
            if (!string.IsNullOrEmpty(url))
            {
                content.SetContentUrl(Android.Net.Uri.Parse(url));
            }
            // The link dialog is shown only if it can display ShareLinkContent; true means the
            // dialog opened.
            if (ShareDialog.CanShow(Java.Lang.Class.FromType(typeof(ShareLinkContent))))
            {
                ShareDialog.Show(MainActivity.Instance, content.Build());
                return true;
            }
            return false;
        }

        private bool ShareViaTwitter(string text, string url)
        {
            // Builds a Twitter web intent URL, adding the url parameter only when a URL is given.
            string tweetUrl = "https://twitter.com/intent/tweet?text=" + text;
            if (!string.IsNullOrEmpty(url))
            {
                tweetUrl += "&url=" + url;
            }
            // Escapes characters that aren't valid in a URI, so a space becomes %20: "Hi there"
            // becomes "Hi%20there".
            string escapedUrl = System.Uri.EscapeUriString(tweetUrl);
            var uri = Android.Net.Uri.Parse(escapedUrl);
            var intent = new Intent(Intent.ActionView, uri);
            try
            {
                MainActivity.Instance.StartActivity(intent);
            }
            catch (ActivityNotFoundException ex)
            {
                return false;
            }
            return true;
        }

        private bool ShareViaFacebookMessenger(string text, string url)
        {
            // Uses the same link content as the Facebook case, but shows the Messenger dialog
            // instead.
            var content = new ShareLinkContent.Builder();
            content.SetQuote(text);
            if (!string.IsNullOrEmpty(url))
            {
                content.SetContentUrl(Android.Net.Uri.Parse(url));
            }

            if (MessageDialog.CanShow(Java.Lang.Class.FromType(typeof(ShareLinkContent))))
            {
                MessageDialog.Show(MainActivity.Instance, content.Build());
                return true;
            }
            return false;
        }

        private bool ShareViaWhatsappMessenger(string text, string url)
        {
            var intent = new Intent(Intent.ActionSend);
            intent.SetType("text/plain");
            // Restricting the intent to the WhatsApp package makes StartActivity throw
            // ActivityNotFoundException when the app is missing, which gives false.
            intent.SetPackage("com.whatsapp");
            string whatsappMessage = text;
            if (!string.IsNullOrEmpty(url))
            {
                // The URL goes on a new line after the text.
                whatsappMessage += "\n" + url;
            }
            intent.PutExtra(Intent.ExtraText, whatsappMessage);
            try
            {
                MainActivity.Instance.StartActivity(intent);
            }
            catch (ActivityNotFoundException ex)
            {
                return false;
            }
            return true;
        }
    }
}
