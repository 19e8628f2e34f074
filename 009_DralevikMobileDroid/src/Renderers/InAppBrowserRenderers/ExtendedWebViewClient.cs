/*
 * Connects the main in-app browser WebView to a WebBrowserControl. It mirrors the current URL,
 * back and forward availability, the loading flag and progress into the control, decides how
 * non-HTTP links are handled, and asks the user about SSL errors. Each page start resets progress
 * and starts a polling loop that feeds WebView.Progress into the control until progress reaches 1.
 * ShouldInterceptRequest posts a state update to the UI thread only when the URL differs from
 * _previousUrl. That field is written by CanShowPreviousPage, which the update itself calls.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Net.Http;
using Android.OS;
using Android.Webkit;
using Dralevik.Mobile.Controls.WebBrowserControls;
using Dralevik.Mobile.Exceptions;
using Dralevik.Mobile.Interfaces.Services;
using Dralevik.Mobile.Log;
using Dralevik.Mobile.Models;
using Dralevik.Mobile.Pages;
using Dralevik.Mobile.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;


namespace Dralevik.Mobile.Droid.Renderers.InAppBrowserRenderers
{
    public class ExtendedWebViewClient : WebViewClient
    {
        /// <summary>
        /// Percent threshold for the progress loop: after more than 20 polls (about ten seconds at
        /// 500 ms each), progress above 60 counts as finished.
        /// </summary>
        const double MINNIMUM_ALLOWED_LOADING_VALUE = 60;
        readonly WebBrowserControl _webBrowserControl;
        /// <summary>
        /// Last URL recorded by CanShowPreviousPage; ShouldInterceptRequest compares against it to
        /// skip redundant state updates.
        /// </summary>
        string _previousUrl;
        /// <summary>
        /// Set true when an HTTP(S) navigation is allowed or a page starts, and false when a page
        /// finishes.
        /// </summary>
        public bool IsLoading { get; set; }
        /// <summary>
        /// Open pop-up WebViews; a non-empty stack makes back available even when the WebView
        /// history cannot go back.
        /// </summary>
        Stack<WebView> _tabsStack;

        public ExtendedWebViewClient(WebBrowserControl webBrowserControl, Stack<WebView> tabsStack, Func<string, Task<string>> invokeJS)
            : base()
        {
            _webBrowserControl = webBrowserControl;
            _tabsStack = tabsStack;
        }

        /// <summary>
        /// WebView calls this off the UI thread for every resource, so the Url read and control
        /// updates are posted to the UI thread through MainActivity. The ObjectDisposedException
        /// catch covers a WebView that was destroyed before the posted action runs.
        /// </summary>
        public override WebResourceResponse ShouldInterceptRequest(WebView view, IWebResourceRequest request)
        {
            (MainActivity.Instance as Activity).RunOnUiThread(() =>
            {
                try
                {
                    if (view.Url != _previousUrl)
                    {
                        UpdateWebBrowserState(view);
                    }
                }
                catch (ObjectDisposedException)
                {
                    return;
                }
            });

            // The base result is returned, so every request loads normally; this override only
            // observes.
            return base.ShouldInterceptRequest(view, request);
        }

        public void UpdateWebBrowserState(WebView webView)
        {
            if (_webBrowserControl != null && webView != null)
            {
                // A null Url also counts as invalid, so CurrentUrl keeps its old value for blank
                // or missing pages, while the back and forward flags are still refreshed.
                var isInvalidUrl = webView.Url?.Contains("about:blank") ?? true;
                if (!isInvalidUrl)
                {
                    _webBrowserControl.CurrentUrl = webView.Url;
                }
                _webBrowserControl.IsCanGoBack = CanShowPreviousPage(webView);
                _webBrowserControl.IsCanGoForward = webView.CanGoForward();
            }
        }

        /// <summary>
        /// Besides answering, this stores the current URL in _previousUrl. It returns false when
        /// the current history entry starts with the fixed advertisement prefix, hiding back there.
        /// Otherwise back is possible when the history allows it or any pop-up is open.
        /// </summary>
        bool CanShowPreviousPage(WebView view)
        {
            _previousUrl = view.Url;
            var backForwardList = view?.CopyBackForwardList();
            bool isDomainAdvertisement = backForwardList?.GetItemAtIndex(backForwardList.CurrentIndex)?.Url?.StartsWith("https://www.ralleria.com") ?? false;
            if (isDomainAdvertisement)
            {
                return false;
            }
            return (view?.CanGoBack() ?? false) || _tabsStack.Count > 0;
        }

        /// <summary>
        /// async void override: the callback returns to WebView at the first await. Proceed is
        /// called only if the user accepts on the browser page. In every other case the base
        /// handling runs, and its default cancels the load.
        /// </summary>
        public async override void OnReceivedSslError(WebView view, SslErrorHandler handler, SslError error)
        {
            var navigationService = DependencyService.Container.Resolve<INavigationService>();
            if (navigationService.CurrentPage is WebBrowserPage)
            {
                var accessUserChoise = await _webBrowserControl.AskUserAllowUnsecuredConnection();
                if (accessUserChoise == Enums.PopupResult.Ok)
                {
                    handler.Proceed();
                    return;
                }
            }

            base.OnReceivedSslError(view, handler, error);
        }

        public override void OnReceivedError(WebView view, IWebResourceRequest request, WebResourceError error)
        {
            base.OnReceivedError(view, request, error);

            // For a failed request containing the fixed "/undefined" marker, CurrentUrl is pointed
            // at the previous history entry. Example: CurrentIndex 3 gives entry 2; CurrentIndex 0
            // stays at entry 0.
            if (request.Url.ToString().Contains("ralleria.com/undefined"))
            {
                var backForwardList = view?.CopyBackForwardList();
                int index = backForwardList.CurrentIndex < 1 ? 0 : backForwardList.CurrentIndex - 1;
                _webBrowserControl.CurrentUrl = backForwardList.GetItemAtIndex(index)?.Url;
            }
        }

        public override bool ShouldOverrideUrlLoading(WebView view, IWebResourceRequest request)
        {
            // HTTP and HTTPS fall through to the base after IsLoading is set. Any other scheme
            // returns true, so WebView never loads it: intent: URLs are searched for a browser
            // fallback URL to open through the control's command, and everything else is logged as
            // an unexpected redirect.
            if (request.Url.Scheme != "https" && request.Url.Scheme != "http")
            {
                if (request.Url.Scheme == "intent")
                {
                    try
                    {
                        var intent = new Intent(String.Empty, request.Url);
                        // The parameters of an intent: URL sit in the fragment as ';'-separated
                        // entries. Example: "Intent;scheme=https;S.browser_fallback_url=X;end"
                        // gives the entry "S.browser_fallback_url=X", and the text after '=' is X.
                        var intentData = intent.Data.Fragment?.Split(';', StringSplitOptions.RemoveEmptyEntries);
                        var fallbackUrlRaw = intentData?.FirstOrDefault(x => x.Contains("S.browser_fallback_url"));
                        var fallbackUrl = fallbackUrlRaw?.Substring(fallbackUrlRaw.IndexOf('=') + 1);

                        if (!string.IsNullOrEmpty(fallbackUrl))
                        {
                            _webBrowserControl.OpenUrlCommand?.Execute(fallbackUrl);
                            Logger.LogInfo($"Handle FallBack Url {fallbackUrl}");
                        }
                        else
                        {
                            TrackUnexpectedRedirect(request);
                        }
                    }
                    catch (Exception ex)
                    {
                        TrackUnexpectedRedirect(request);
                        // Only when parsing fails does this return false, handing the URL back to
                        // WebView.
                        return false;
                    }
                }
                else
                {
                    TrackUnexpectedRedirect(request);
                }

                // True tells WebView that the app has handled the URL, so WebView does not
                // navigate.
                return true;
            }

            IsLoading = true;
            return base.ShouldOverrideUrlLoading(view, request);
        }

        /// <summary>
        /// Logs only the URL's scheme, fragment and query as an exception event.
        /// </summary>
        void TrackUnexpectedRedirect(IWebResourceRequest request)
        {
            var parameters = new Dictionary<string, string>
            {
                { "Scheme", request.Url.Scheme },
                { "Fragment", request.Url.Fragment },
                { "Query", request.Url.Query },
            };
            AnalyticsService.TrackException(new LogException("Unexpected redirect"), nameof(TrackUnexpectedRedirect), parameters);
        }

        public override void OnPageFinished(WebView view, string url)
        {
            // UpdateWebBrowserState skips blank URLs, but CurrentUrl is then set directly from
            // view.Url anyway. Setting LoadingProgress to 1 is what ends the polling loop started
            // in OnPageStarted.
            base.OnPageFinished(view, url);

            if (_webBrowserControl != null && view != null)
            {
                UpdateWebBrowserState(view);
                _webBrowserControl.CurrentUrl = view?.Url?.ToString();
                _webBrowserControl.IsLoading = IsLoading = false;
                _webBrowserControl.LoadingProgress = 1;

                // The shop name is the page title's first space-separated word, e.g. "Blue Shop
                // Home" gives "Blue". It is taken only when no name is set yet or an update is
                // requested, and never for advertisement URLs.
                if (string.IsNullOrEmpty(_webBrowserControl.ShopName) || _webBrowserControl.IsNeedToUpdateTitle)
                {
                    if (!WebBrowserControl.IsUrlContainAdvertisement(view?.Url))
                    {
                        _webBrowserControl.ShopName = view.Title?.Split(' ')?[0];
                    }
                }
            }
        }

        /// <summary>
        /// async void: control returns to WebView at the await while the loop keeps running;
        /// RedirectCounter counts every page start, redirects included.
        /// </summary>
        public async override void OnPageStarted(WebView view, string url, Bitmap favicon)
        {
            base.OnPageStarted(view, url, favicon);

            _webBrowserControl.LoadingProgress = 0;
            _webBrowserControl.IsLoading = IsLoading = true;
            _webBrowserControl.RedirectCounter++;

            await UpdateLoadingProgressAsync(view);
        }

        /// <summary>
        /// Polls every 500 ms and writes WebView.Progress (0-100) as a fraction, e.g. 45 becomes
        /// 0.45. From the 21st poll on, progress above 60 is rounded up to 1, which ends the loop
        /// even without OnPageFinished. The loop also stops if the WebView has been disposed.
        /// </summary>
        async Task UpdateLoadingProgressAsync(WebView _webView)
        {
            int repeat_count = 0;
            while (_webBrowserControl?.LoadingProgress != 1)
            {
                repeat_count++;
                try
                {
                    _webBrowserControl.LoadingProgress = repeat_count > 20 && _webView.Progress > MINNIMUM_ALLOWED_LOADING_VALUE ? 1D : _webView.Progress / 100D;
                    await Task.Delay(500);
                }
                catch (ObjectDisposedException)
                {
                    return;
                }
            }
        }
    }
}
