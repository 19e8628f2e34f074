/*
 * Prepares a WebView before it loads anything: it sets a fixed user-agent string, enables
 * JavaScript and DOM storage, stops scripts from opening windows on their own, and turns off
 * automatic image loading.
 */
using Android.Webkit;

namespace Dralevik.Mobile.Droid.Platform
{
    public class WebViewConfigurator
    {
        public void Configure(WebView webView)
        {
            webView.Settings.UserAgentString = "Mozilla/5.0 (Macintosh; Intel Mac OS X 10_13_5) AppleWebKit/537.36 (KHTML, like Gecko) Chrome/68.0.3440.106 Safari/537.36";
            webView.Settings.JavaScriptEnabled = true;
            webView.Settings.JavaScriptCanOpenWindowsAutomatically = false;
            webView.Settings.LoadsImagesAutomatically = false;
            webView.Settings.DomStorageEnabled = true;
        }
    }
}
