/*
 * WebViewClient for pop-up windows. Links on the opener's host are also loaded in the opener
 * WebView. Reaching the Google OAuth error page closes the top pop-up and reports Google sign-in
 * as unsupported. Any other link loads inside the pop-up.
 */
using Android.Webkit;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Services;
using System;

namespace Dralevik.Mobile.Droid.Renderers.InAppBrowserRenderers
{
    /// <summary>
    /// Provides client side popup window
    /// </summary>
    public class PopupWebViewClient : WebViewClient
    {
        public PopupWebViewClient(string parentViewUrl, Func<bool> closePopupWebViewAction, Action<SocialAuthType> showGoogleUnsopportedMessageAction, WebView parentWebView) : base()
        {
            // Only the host is kept; new Uri throws when parentViewUrl is null or not absolute, so
            // the opener must already have an absolute URL.
            _hostName = new Uri(parentViewUrl).Host;
            _closePopupWebViewAction = closePopupWebViewAction;
            _showGoogleUnsopportedMessageAction = showGoogleUnsopportedMessageAction;
            _parentWebView = parentWebView;
        }

        public override bool OnRenderProcessGone(WebView view, RenderProcessGoneDetail detail)
        {
            try
            {
                // If the base handling throws, the event is logged and true is returned, which
                // tells WebView the crash was handled so the app process is not killed.
                var renderResult = base.OnRenderProcessGone(view, detail);
                return renderResult;
            }
            catch (Exception ex)
            {
                AnalyticsService.Instance.LogEvent(nameof(OnRenderProcessGone));
                return true;
            }
        }

        public override bool ShouldOverrideUrlLoading(WebView view, IWebResourceRequest request)
        {
            try
            {
                // Same-host links still return false, so the pop-up loads them as well as the
                // opener. A disposed WebView is ignored and likewise returns false.
                if (request.Url.Host == _hostName)
                {
                    _parentWebView.LoadUrl(request.Url.ToString());
                }
                else if (request.Url.ToString().StartsWith("https://accounts.google.com/signin/oauth/error"))
                {
                    _closePopupWebViewAction.Invoke();
                    _showGoogleUnsopportedMessageAction.Invoke(SocialAuthType.Google);
                    return true;
                }
            }
            catch (ObjectDisposedException)
            {
            }
            return false;
        }

        #region Fields

        readonly string _hostName;
        readonly Func<bool> _closePopupWebViewAction;
        readonly Action<SocialAuthType> _showGoogleUnsopportedMessageAction;
        readonly WebView _parentWebView;

        #endregion
    }
}
