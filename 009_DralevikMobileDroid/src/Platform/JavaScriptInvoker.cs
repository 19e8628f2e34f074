/*
 * Runs JavaScript inside an off-screen Android WebView. InitializeAsync creates, configures and
 * loads the WebView on the main thread, then waits until CustomWebClient completes the shared
 * completion source. It returns false if the 30-second token cancels the wait first. InvokeAsync
 * passes scripts to that client, so it needs a finished initialization. Dispose tears the WebView
 * down on the main thread.
 */
using Android.Content;
using Android.Runtime;
using Android.Webkit;
using Java.Lang;
using System;
using System.Threading;
using System.Threading.Tasks;
using Dralevik.Mobile.Interfaces.Platform;
using Xamarin.Forms;
using WebView = Android.Webkit.WebView;

namespace Dralevik.Mobile.Droid.Platform
{
    public class JavaScriptInvoker : Java.Lang.Object, IJavaScriptInvoker, IDisposable
    {
        private readonly CancellationTokenSource _cancellationTokenSource;
        private readonly WebViewConfigurator _configurator;
        private readonly Context _context;
        private bool _disposed;

        private CustomWebClient _customWebClient;
        private WebView _webView;

        public JavaScriptInvoker(Context context)
        {
            _context = context;
            // The timeout starts counting at construction, not at InitializeAsync. Once it has
            // fired, Register runs the callback at once, so any later InitializeAsync call returns
            // false.
            _cancellationTokenSource = new CancellationTokenSource(TimeSpan.FromSeconds(30));
            _configurator = new WebViewConfigurator();
        }

        public async Task<bool> InitializeAsync(string url)
        {
            try
            {
                var initializationTaskCompletionSource = new TaskCompletionSource<bool>();
                // Cancelling the source makes the await below throw TaskCanceledException, which
                // the catch turns into false.
                _cancellationTokenSource.Token.Register(() => initializationTaskCompletionSource.TrySetCanceled());
                Device.BeginInvokeOnMainThread(() =>
                {
                    _customWebClient = new CustomWebClient(url, initializationTaskCompletionSource);
                    _webView = new WebView(_context);
                    _configurator.Configure(_webView);
                    _webView.SetWebViewClient(_customWebClient);
                    _webView.LoadUrl(url);
                });
                var initialized = await initializationTaskCompletionSource.Task;
                return initialized;
            }
            catch (TaskCanceledException)
            {
                return false;
            }
        }

        public async Task<string> InvokeAsync(string javaScript, string getterName = null)
        {
            // _customWebClient is only assigned inside InitializeAsync's main-thread callback, so
            // this call must come after that callback has run.
            var rawResult = await _customWebClient.InvokeJavaScriptAsync(javaScript);
            return rawResult;
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (_disposed)
            {
                return;
            }

            if (disposing)
            {
                // WebView methods must run on the UI thread, so teardown is posted there. A null
                // WebView means initialization never created one.
                Device.BeginInvokeOnMainThread(() =>
                {
                    if (_webView == null)
                    {
                        return;
                    }

                    _webView.ClearHistory();
                    _webView.ClearCache(true);
                    _webView.LoadUrl("about:blank");
                    _webView.OnPause();
                    _webView.RemoveAllViews();
                    _webView.DestroyDrawingCache();
                    _webView.Destroy();
                });
            }

            _disposed = true;
        }
    }
}
