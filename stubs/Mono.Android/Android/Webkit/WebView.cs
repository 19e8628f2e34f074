// Stand-in for Mono.Android's Android.Webkit: a web view that loads pages over HTTP (title taken
// from the page), keeps its back/forward history and reports each load to its clients on the main
// thread. A redirect is offered to the client (ShouldOverrideUrlLoading); unless it takes it, the
// view moves to the new URL, which it reports as started, then failed (a site that can't be
// reached, a scheme it can't load) or loaded, then finished. It runs no JavaScript: an evaluation answers "null", as Android does for no result.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Android.Content;
using Android.Graphics;
using Android.OS;

namespace Android.Webkit
{
    public class WebView : Android.Widget.FrameLayout
    {
        private static readonly HttpClient _http = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false });

        private readonly List<WebHistoryItem> _history = new List<WebHistoryItem>();
        private readonly Dictionary<string, Java.Lang.Object> _javascriptInterfaces = new Dictionary<string, Java.Lang.Object>();
        private int _index = -1;
        private WebViewClient _client = new WebViewClient();
        private WebChromeClient _chromeClient = new WebChromeClient();
        private int _loadNumber;

        public WebView(Context context) : base(context)
        {
        }

        public WebSettings Settings { get; } = new WebSettings();

        public string Url => _index >= 0 ? _history[_index].Url : null;

        public string Title => _index >= 0 ? _history[_index].Title : null;

        public int Progress { get; private set; }

        public bool IsDestroyed { get; private set; }

        public IReadOnlyDictionary<string, Java.Lang.Object> JavascriptInterfaces => _javascriptInterfaces;

        public void SetWebViewClient(WebViewClient client) => _client = client ?? new WebViewClient();

        public void SetWebChromeClient(WebChromeClient client) => _chromeClient = client ?? new WebChromeClient();

        /// <summary>
        /// Only recorded: with no script engine, no page ever reaches the object; Android makes it
        /// callable from the page's JavaScript after the next load.
        /// </summary>
        public void AddJavascriptInterface(Java.Lang.Object obj, string interfaceName) => _javascriptInterfaces[interfaceName] = obj;

        public void LoadUrl(string url)
        {
            if (_index < _history.Count - 1)
            {
                _history.RemoveRange(_index + 1, _history.Count - _index - 1);
            }

            _history.Add(new WebHistoryItem(url));
            _index = _history.Count - 1;
            Load(_history[_index]);
        }

        public void Reload()
        {
            if (_index >= 0)
            {
                Load(_history[_index]);
            }
        }

        public bool CanGoBack() => _index > 0;

        public void GoBack()
        {
            if (CanGoBack())
            {
                _index--;
                Load(_history[_index]);
            }
        }

        public bool CanGoForward() => _index < _history.Count - 1;

        public void GoForward()
        {
            if (CanGoForward())
            {
                _index++;
                Load(_history[_index]);
            }
        }

        public WebBackForwardList CopyBackForwardList() => new WebBackForwardList(_history.ToArray(), _index);

        public void EvaluateJavascript(string script, IValueCallback resultCallback)
        {
            Post(() => resultCallback?.OnReceiveValue(new Java.Lang.String("null")));
        }

        public void StopLoading() => _loadNumber++;

        public void ClearHistory()
        {
            if (_index >= 0)
            {
                var current = _history[_index];
                _history.Clear();
                _history.Add(current);
                _index = 0;
            }
        }

        /// <summary>
        /// Nothing is cached here, so there is nothing to clear; Android empties its resource
        /// cache, and disk files too when includeDiskFiles is true.
        /// </summary>
        public void ClearCache(bool includeDiskFiles)
        {
        }

        /// <summary>
        /// Does nothing here; Android pauses what it safely can, such as animations and
        /// geolocation.
        /// </summary>
        public void OnPause()
        {
        }

        public void DestroyDrawingCache()
        {
        }

        public void Destroy()
        {
            StopLoading();
            IsDestroyed = true;
        }

        private void Load(WebHistoryItem item)
        {
            var number = ++_loadNumber;
            Progress = 0;
            _client.OnPageStarted(this, item.Url, null);
            _chromeClient.OnProgressChanged(this, Progress);
            if (!Uri.TryCreate(item.Url, UriKind.Absolute, out var uri) || (uri.Scheme != "http" && uri.Scheme != "https"))
            {
                Finish(number, item);
                return;
            }

            Fetch(number, item, uri);
        }

        private void Fetch(int number, WebHistoryItem item, Uri uri)
        {
            Task.Run(async () =>
            {
                try
                {
                    // Requests go out without the settings' user agent; Android sends
                    // UserAgentString with each request.
                    using (var response = await _http.GetAsync(uri).ConfigureAwait(false))
                    {
                        var status = (int)response.StatusCode;
                        if (status >= 300 && status < 400 && response.Headers.Location != null)
                        {
                            var target = new Uri(uri, response.Headers.Location);
                            Post(() => Redirect(number, item, target));
                            return;
                        }

                        var body = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                        var title = Regex.Match(body, "<title[^>]*>(.*?)</title>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                        Post(() =>
                        {
                            if (number != _loadNumber)
                            {
                                return;
                            }

                            item.Title = title.Success ? System.Net.WebUtility.HtmlDecode(title.Groups[1].Value.Trim()) : item.Url;
                            if (!response.IsSuccessStatusCode)
                            {
                                _client.OnReceivedHttpError(this, new WebResourceRequest(uri), new WebResourceResponse("text/html", "utf-8", (int)response.StatusCode, response.ReasonPhrase, null, null));
                            }

                            Finish(number, item);
                        });
                    }
                }
                catch (Exception exception)
                {
                    Post(() =>
                    {
                        if (number == _loadNumber)
                        {
                            _client.OnReceivedError(this, new WebResourceRequest(uri), new WebResourceError(exception.Message));
                            Finish(number, item);
                        }
                    });
                }
            });
        }

        /// <summary>The server sent the load on to another URL: the client may take it; else the view's entry moves there and loads it.</summary>
        private void Redirect(int number, WebHistoryItem item, Uri target)
        {
            if (number != _loadNumber)
            {
                return;
            }

            if (_client.ShouldOverrideUrlLoading(this, new WebResourceRequest(target)))
            {
                Finish(number, item);
                return;
            }

            item.Url = target.ToString();
            _client.OnPageStarted(this, item.Url, null);
            if (target.Scheme != "http" && target.Scheme != "https")
            {
                _client.OnReceivedError(this, new WebResourceRequest(target), new WebResourceError("net::ERR_UNKNOWN_URL_SCHEME"));
                Finish(number, item);
                return;
            }

            Fetch(number, item, target);
        }

        private void Finish(int number, WebHistoryItem item)
        {
            if (number != _loadNumber)
            {
                return;
            }

            Progress = 100;
            _chromeClient.OnProgressChanged(this, Progress);
            _client.OnPageFinished(this, item.Url);
        }

        public class WebViewTransport : Java.Lang.Object
        {
            public WebView WebView { get; set; }
        }
    }

    public class WebSettings : Java.Lang.Object
    {
        public bool JavaScriptEnabled { get; set; }

        public bool DomStorageEnabled { get; set; }

        public bool DatabaseEnabled { get; set; }

        public bool JavaScriptCanOpenWindowsAutomatically { get; set; }

        public bool LoadsImagesAutomatically { get; set; } = true;

        public string UserAgentString { get; set; } = "Mozilla/5.0 (Linux; Android 11; Android SDK built for x86_64) AppleWebKit/537.36 (KHTML, like Gecko) Version/4.0 Chrome/83.0.4103.106 Mobile Safari/537.36";

        public bool SupportMultipleWindows { get; private set; }

        public void SetSupportMultipleWindows(bool support) => SupportMultipleWindows = support;
    }

    public class WebViewClient : Java.Lang.Object
    {
        /// <summary>
        /// The view never calls this, so a response returned here is never used; Android asks it
        /// about each resource request.
        /// </summary>
        public virtual WebResourceResponse ShouldInterceptRequest(WebView view, IWebResourceRequest request) => null;

        public virtual bool ShouldOverrideUrlLoading(WebView view, IWebResourceRequest request) => false;

        public virtual void OnPageStarted(WebView view, string url, Bitmap favicon)
        {
        }

        public virtual void OnPageFinished(WebView view, string url)
        {
        }

        public virtual void OnReceivedSslError(WebView view, SslErrorHandler handler, Android.Net.Http.SslError error)
        {
            handler.Cancel();
        }

        public virtual void OnReceivedError(WebView view, IWebResourceRequest request, WebResourceError error)
        {
        }

        public virtual void OnReceivedHttpError(WebView view, IWebResourceRequest request, WebResourceResponse errorResponse)
        {
        }

        public virtual bool OnRenderProcessGone(WebView view, RenderProcessGoneDetail detail) => false;
    }

    public class WebChromeClient : Java.Lang.Object
    {
        /// <summary>
        /// The view never calls this, as pages here open no windows; Android calls it when a page
        /// asks for a new window and multiple windows are supported.
        /// </summary>
        public virtual bool OnCreateWindow(WebView view, bool isDialog, bool isUserGesture, Message resultMsg) => false;

        public virtual void OnCloseWindow(WebView window)
        {
        }

        public virtual void OnProgressChanged(WebView view, int newProgress)
        {
        }
    }

    public interface IWebResourceRequest : Android.Runtime.IJavaObject
    {
        Android.Net.Uri Url { get; }
    }

    internal sealed class WebResourceRequest : Java.Lang.Object, IWebResourceRequest
    {
        public WebResourceRequest(Uri url)
        {
            Url = Android.Net.Uri.Parse(url.ToString());
        }

        public Android.Net.Uri Url { get; }
    }

    public class WebResourceResponse : Java.Lang.Object
    {
        /// <summary>
        /// The status code and reason phrase go unchecked, and the headers are not kept; Android's
        /// constructor throws on a code outside 100–299 and 400–599 or on an empty reason phrase,
        /// and it keeps the headers.
        /// </summary>
        public WebResourceResponse(string mimeType, string encoding, int statusCode, string reasonPhrase, IDictionary<string, string> responseHeaders, System.IO.Stream data)
        {
            MimeType = mimeType;
            Encoding = encoding;
            StatusCode = statusCode;
            ReasonPhrase = reasonPhrase;
            Data = data;
        }

        public string MimeType { get; }

        public string Encoding { get; }

        public int StatusCode { get; }

        public string ReasonPhrase { get; }

        public System.IO.Stream Data { get; }
    }

    public class WebResourceError : Java.Lang.Object
    {
        internal WebResourceError(string description)
        {
            Description = description;
        }

        public string Description { get; }
    }

    public class SslErrorHandler : Java.Lang.Object
    {
        public bool? Proceeded { get; private set; }

        public void Proceed() => Proceeded = true;

        public void Cancel() => Proceeded = false;
    }

    public interface IValueCallback : Android.Runtime.IJavaObject
    {
        void OnReceiveValue(Java.Lang.Object value);
    }

    public class WebBackForwardList : Java.Lang.Object
    {
        private readonly WebHistoryItem[] _items;

        internal WebBackForwardList(WebHistoryItem[] items, int currentIndex)
        {
            _items = items;
            CurrentIndex = currentIndex;
        }

        public int CurrentIndex { get; }

        public int Size => _items.Length;

        public WebHistoryItem GetItemAtIndex(int index) => index >= 0 && index < _items.Length ? _items[index] : null;
    }

    public class WebHistoryItem : Java.Lang.Object
    {
        internal WebHistoryItem(string url)
        {
            Url = url;
        }

        public string Url { get; internal set; }

        public string Title { get; internal set; }
    }

    public class RenderProcessGoneDetail : Java.Lang.Object
    {
        public bool DidCrash() => false;
    }
}

namespace Android.Net.Http
{
    public class SslError : Java.Lang.Object
    {
        public SslError(string url)
        {
            Url = url;
        }

        public string Url { get; }
    }
}
