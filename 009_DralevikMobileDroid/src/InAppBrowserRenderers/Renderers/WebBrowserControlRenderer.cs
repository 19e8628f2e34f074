/*
 * Android renderer that backs WebBrowserControl with a WebView and supports pages that open extra
 * windows. Those windows are kept on a stack shared with the chrome and view clients, and
 * ActiveWebView returns the top of that stack, or the root Control when the stack is empty.
 * OnElementChanged assigns the control's refresh, back, forward and open-URL commands, builds both
 * clients, configures the WebView and loads CurrentUrl. If the WebView fails to inflate, it tracks
 * the exception, shows an alert, pops the page and calls the view model's CreateLinkAndOpen.
 * Script evaluation is posted to the main thread against whichever window is active.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Android.Content;
using Android.Runtime;
using Android.Webkit;
using Java.Interop;
using Dralevik.Mobile.Controls.WebBrowserControls;
using Dralevik.Mobile.Droid.Renderers.InAppBrowserRenderers;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Interfaces.Services;
using Dralevik.Mobile.Resources;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.ViewModels.Popups;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using DependencyService = Dralevik.Mobile.Services.DependencyService;

[assembly: global::Xamarin.Forms.ExportRenderer(typeof(global::Dralevik.Mobile.Controls.WebBrowserControls.WebBrowserControl), typeof(global::Dralevik.Mobile.Droid.InAppBrowserRenderers.Renderers.WebBrowserControlRenderer))]

namespace Dralevik.Mobile.Droid.InAppBrowserRenderers.Renderers
{
    public class WebBrowserControlRenderer : WebViewRenderer
    {
        private ExtendedWebViewClient _webViewClientControl;
        private ExtendedWebChromeClient _extendedWebChromeClient;
        /// <summary>
        /// Holds the last value returned by ActiveWebView.
        /// </summary>
        private global::Android.Webkit.WebView _activeWebView;
        /// <summary>
        /// The same instance is passed to both clients, so windows they add or remove are visible
        /// to ActiveWebView.
        /// </summary>
        private Stack<global::Android.Webkit.WebView> _tabsStack;

        /// <summary>
        /// A fixed mobile Chrome user agent that replaces the WebView default.
        /// </summary>
        public const string USER_AGENT = "Mozilla/5.0 (Linux; Android 8.0.0;) AppleWebKit/537.36 (KHTML, like Gecko) Chrome/80.0.3987.162 Mobile Safari/537.36";

        /// <summary>
        /// Resolved from the container on every access rather than cached.
        /// </summary>
        protected INavigationService NavigationService => DependencyService.Container.Resolve<INavigationService>();
        protected internal IDialogService DialogService => DependencyService.Container.Resolve<IDialogService>();

        [Obsolete]
        public WebBrowserControlRenderer(IntPtr handle, JniHandleOwnership transfer)
        {
        }

        public WebBrowserControlRenderer(Context context) : base(context)
        {
            _tabsStack = new Stack<global::Android.Webkit.WebView>();
        }

        /// <summary>
        /// Null when Element is not a WebBrowserControl.
        /// </summary>
        private WebBrowserControl _webBrowserControl => Element as WebBrowserControl;

        private global::Android.Webkit.WebView ActiveWebView
        {
            get
            {
                // With a non-empty stack, TryPeek always succeeds and yields the most recently
                // opened window.
                if (_tabsStack.Count > 0)
                {
                    global::Android.Webkit.WebView webView;
                    _tabsStack.TryPeek(out webView);

                    _activeWebView = webView;
                    return webView;
                }

                _activeWebView = Control;
                return Control;
            }
        }

        protected override async void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.WebView> e)
        {
            try
            {
                base.OnElementChanged(e);

                // Commands and clients are created only for a new element. A null new element
                // returns before any WebView setup.
                if (e.NewElement != null)
                {
                    _webBrowserControl.RefreshCommand = new Command(RefreshButtonCommand);
                    _webBrowserControl.BackwardWebPageCommand = new Command(OnBackwardWebPageCommand);
                    _webBrowserControl.ForwardWebPageCommand = new Command(OnForwardWebPageCommand);
                    _webBrowserControl.OpenUrlCommand = new Command<string>(OnOpenUrlCommand);

                    // The view client receives InvokeJavaScriptAsync so it can run script in the
                    // active window.
                    _webViewClientControl = new ExtendedWebViewClient(_webBrowserControl, _tabsStack, InvokeJavaScriptAsync);
                    _extendedWebChromeClient = new ExtendedWebChromeClient(Context, _webBrowserControl.UnsupportedAuthentication, _tabsStack);
                }

                if (e.NewElement == null)
                {
                    return;
                }

                // Exposes this renderer to page script under the name "Android".
                Control.AddJavascriptInterface(this, "Android");
                Control.Settings.JavaScriptEnabled = true;
                Control.Settings.DomStorageEnabled = true;
                Control.Settings.DatabaseEnabled = true;
                // Together with multiple-window support, this lets window.open create new windows
                // through the chrome client instead of navigating the current one.
                Control.Settings.JavaScriptCanOpenWindowsAutomatically = true;
                Control.Settings.SetSupportMultipleWindows(true);
                Control.Settings.UserAgentString = USER_AGENT;
                Control.SetWebChromeClient(_extendedWebChromeClient);
                Control.SetWebViewClient(_webViewClientControl);
                // Only the root Control loads the initial URL. Extra windows are created later by
                // the clients.
                Control.LoadUrl(_webBrowserControl.CurrentUrl);
            }
            catch (global::Android.Util.AndroidRuntimeException exception)
            {
                // Error inflating class android.webkit.WebView
                AnalyticsService.TrackException(exception, nameof(WebBrowserControlRenderer) + ":" + nameof(OnElementChanged));
                // The alert waits for dismissal before the page is popped. CreateLinkAndOpen then
                // runs after the browser page is gone.
                await DialogService.ShowPopup<PopupResult, NewAlertPopupViewModel>(new NewAlertPopupViewModel { Message = AppResources.DefaultWebViewError, ButtonText = AppResources.Ok }, true, true);
                await NavigationService.PopAsync(true);
                _webBrowserControl.ViewModel.CreateLinkAndOpen();
            }
        }

        private void OnOpenUrlCommand(string url)
        {
            // Loads in the top window when one is open, otherwise in the root WebView.
            ActiveWebView.LoadUrl(url);
        }

        private void RefreshButtonCommand()
        {
            _webBrowserControl?.ViewModel?.TrackClickEvent("refresh", "header");
            _webBrowserControl?.ViewModel?.LogEvent("inapp_refresh_loading");
            _webBrowserControl?.ViewModel?.ClosePicker();

            if (!string.IsNullOrEmpty(_webBrowserControl?.CurrentUrl))
            {
                // Reload happens only when CurrentUrl is non-empty.
                ActiveWebView.Reload();
            }
        }

        private void OnBackwardWebPageCommand()
        {
            _webBrowserControl?.ViewModel?.TrackClickEvent("lef_arrow", "footer");
            _webBrowserControl?.ViewModel?.LogEvent("inapp_web_backward");

            // When the active window has no history left, the chrome client is asked to close it.
            if (ActiveWebView.CanGoBack())
            {
                ActiveWebView.GoBack();
            }
            else
            {
                _extendedWebChromeClient.OnCloseWindowFromOutside();
            }

            // State is refreshed from the root Control, not from the active window.
            _webViewClientControl?.UpdateWebBrowserState(Control);
        }

        private void OnForwardWebPageCommand()
        {
            _webBrowserControl?.ViewModel?.TrackClickEvent("right_arrow", "footer");

            // Unlike back, forward always acts on the root Control.
            if (Control.CanGoForward())
            {
                Control.GoForward();
                _webBrowserControl?.ViewModel?.LogEvent("inapp_web_forward");
            }

            _webViewClientControl.UpdateWebBrowserState(Control);
        }

        public Task<string> InvokeJavaScriptAsync(string javaScript)
        {
            // Returns an empty string without touching the WebView when there is no script or no
            // control.
            if (string.IsNullOrEmpty(javaScript) || _webBrowserControl == null)
            {
                return Task.FromResult(string.Empty);
            }

            return ActiveWebViewInvokeJavaScriptAsync(javaScript);
        }

        private Task<string> ActiveWebViewInvokeJavaScriptAsync(string javaScript)
        {
            OnJSReceiver reciver = new OnJSReceiver();

            // WebView calls must run on the UI thread. Exceptions are swallowed, so the result
            // then depends only on the receiver.
            Device.BeginInvokeOnMainThread(
                () =>
                {
                    try
                    {
                        ActiveWebView.EvaluateJavascript(javaScript, reciver);
                    }
                    catch (ObjectDisposedException)
                    {
                        // ignore
                    }
                    catch (Exception)
                    {
                        // ignore
                    }
                });

            // Returned at once, before the script runs. It completes through the receiver.
            return reciver.Result;
        }
    }
}
