/*
 * Loads one initial URL in a WebView and reports the outcome through the supplied
 * TaskCompletionSource<bool>. It completes with true when a page finishes at full progress, and
 * with false when a network or HTTP error hits that exact URL. The first of these to happen wins,
 * and later events are ignored. After a successful load it keeps the WebView, so
 * InvokeJavaScriptAsync can run scripts on it. Script results come back through the IValueCallback
 * method OnReceiveValue, which completes the task that InvokeJavaScriptAsync returned.
 */
using Android.OS;
using Android.Webkit;
using Java.Lang;
using System.Threading.Tasks;

namespace Dralevik.Mobile.Droid.Platform
{
    public class CustomWebClient : WebViewClient, IValueCallback
    {
        private readonly string _initialUrl;
        private readonly TaskCompletionSource<bool> _pageLoadingCompletionSource;
        /// <summary>
        /// Holds only the source for the most recent script call, because OnReceiveValue always
        /// completes whatever this field holds at that moment; calls should therefore be awaited
        /// one at a time.
        /// </summary>
        private TaskCompletionSource<string> _jsInvocationTCS;

        /// <summary>
        /// Set only by OnPageFinished, so InvokeJavaScriptAsync needs a successful load to have
        /// happened first.
        /// </summary>
        private WebView webView;

        public CustomWebClient(string initialUrl, TaskCompletionSource<bool> pageLoadingCompletionSource)
        {
            _initialUrl = initialUrl;
            _pageLoadingCompletionSource = pageLoadingCompletionSource;
        }

        public override void OnReceivedError(WebView view, IWebResourceRequest request, WebResourceError error)
        {
            base.OnReceivedError(view, request, error);
            HandleError(view, request);
        }

        public override void OnReceivedHttpError(WebView view, IWebResourceRequest request, WebResourceResponse errorResponse)
        {
            base.OnReceivedHttpError(view, request, errorResponse);
            HandleError(view, request);
        }

        public override void OnPageFinished(WebView view, string url)
        {
            // OnPageFinished can fire for intermediate loads such as redirects, so only a finish
            // at progress 100 counts. The IsCompleted check makes the first full load the only one
            // that stores the view and sets the result.
            if (view.Progress == 100 && !_pageLoadingCompletionSource.Task.IsCompleted)
            {
                view.StopLoading();
                webView = view;
                _pageLoadingCompletionSource.TrySetResult(true);
            }
        }

        public void OnReceiveValue(Java.Lang.Object value)
        {
            // EvaluateJavascript hands back a JSON-encoded value, so a returned string arrives
            // wrapped in quotes: "\"abc\"" becomes "abc". A script with no value yields "null",
            // which is mapped to a null result just like an empty string.
            var result = ((string)value)?.Trim('\"');
            if (!string.IsNullOrEmpty(result) && result != "null")
                _jsInvocationTCS.SetResult(result);
            else
                _jsInvocationTCS.SetResult(null);
        }

        public Task<string> InvokeJavaScriptAsync(string javaScript)
        {
            if (!string.IsNullOrEmpty(javaScript))
            {
                _jsInvocationTCS = new TaskCompletionSource<string>();
                // WebView methods must run on the UI thread, so the evaluation is posted to the
                // main looper and the caller awaits the task instead of blocking.
                var action = new Java.Lang.Runnable(() => webView.EvaluateJavascript(javaScript, this));
                var handler = new Handler(Looper.MainLooper);
                handler.Post(action);
                return _jsInvocationTCS.Task;
            }
            // An empty or null script completes at once with null and never touches the WebView.
            return Task.FromResult<string>(null);
        }

        private void HandleError(WebView view, IWebResourceRequest request)
        {
            var errorUri = request?.Url?.ToString();
            // Failures of subresources such as images or scripts are ignored; only an error whose
            // request URL string equals the initial URL exactly fails the load, and only if the
            // load hasn't completed yet.
            if (errorUri != "about:blank" && errorUri == _initialUrl && !_pageLoadingCompletionSource.Task.IsCompleted)
            {
                view?.StopLoading();
                _pageLoadingCompletionSource.TrySetResult(false);
            }
        }
    }
}
