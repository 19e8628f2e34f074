/*
 * Handles pop-up windows in the in-app browser. Each new-window request creates a WebView laid
 * over the opener and pushes it onto a shared stack of open pop-ups. Every pop-up gets its own
 * instance of this client holding the same stack, so nested pop-ups push onto and pop from one
 * stack. Pop-ups close either when the page asks or through OnCloseWindowFromOutside.
 */
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using Dralevik.Mobile.Enums;
using System;
using System.Collections.Generic;

namespace Dralevik.Mobile.Droid.Renderers.InAppBrowserRenderers
{
    public class ExtendedWebChromeClient : WebChromeClient
    {
        readonly Context _context;
        readonly Action<SocialAuthType> _unsupportedAuthenticationAction;
        Stack<WebView> _tabsStack;

        public ExtendedWebChromeClient(Context context, Action<SocialAuthType> unsopportedAuthenticationAction, Stack<WebView> tabsStack) : base()
        {
            _context = context;
            _unsupportedAuthenticationAction = unsopportedAuthenticationAction;
            _tabsStack = tabsStack;
        }

        public override bool OnCreateWindow(WebView view, bool isDialog, bool isUserGesture, Message resultMsg)
        {
            // The opener is scrolled to its top because the pop-up is added inside it and fills
            // it.
            view.ScrollTo(0, 0);

            var newWebView = new WebView(_context);

            newWebView.Settings.UserAgentString = "Mozilla/5.0 (Linux; Android 8.0.0;) AppleWebKit/537.36 (KHTML, like Gecko) Chrome/80.0.3987.162 Mobile Safari/537.36";
            newWebView.Settings.JavaScriptEnabled = true;
            newWebView.Settings.JavaScriptCanOpenWindowsAutomatically = true;
            newWebView.Settings.SetSupportMultipleWindows(false);
            newWebView.Settings.DomStorageEnabled = true;
            // The pop-up client receives the opener's URL and the opener itself, so that same-host
            // links load in the opener, and it gets OnCloseWindowFromOutside as its way to close
            // the top pop-up.
            newWebView.SetWebViewClient(new PopupWebViewClient(view.Url, OnCloseWindowFromOutside, _unsupportedAuthenticationAction, view));
            newWebView.SetWebChromeClient(new ExtendedWebChromeClient(_context, _unsupportedAuthenticationAction, _tabsStack));

            FrameLayout.LayoutParams layoutParams = new FrameLayout.LayoutParams(FrameLayout.LayoutParams.MatchParent,
                FrameLayout.LayoutParams.MatchParent)
            {
                Gravity = GravityFlags.Fill
            };

            (view as ViewGroup)?.AddView(newWebView, layoutParams);

            // Handing the new WebView back through the transport and sending the message is what
            // makes WebView load the pop-up's content into it; returning true reports that a
            // window was created.
            WebView.WebViewTransport transport = (WebView.WebViewTransport)resultMsg.Obj;
            transport.WebView = newWebView;
            resultMsg.SendToTarget();
            _tabsStack.Push(newWebView);

            return true;
        }

        public override void OnCloseWindow(WebView window)
        {
            base.OnCloseWindow(window);

            // Pops whichever WebView is on top, then removes window from its parent; the popped
            // entry is disposed only when window had a ViewGroup parent.
            if (_tabsStack.TryPop(out var node))
            {
                if ((window?.Parent as ViewGroup) is ViewGroup parentView)
                {
                    parentView.RemoveView(window);
                    node.Dispose();
                }
            }
        }

        public bool OnCloseWindowFromOutside()
        {
            // Peeks rather than pops, because OnCloseWindow does the popping; returns false when
            // no pop-up is open.
            if (_tabsStack.TryPeek(out var node))
            {
                OnCloseWindow(node);
                return true;
            }
            return false;
        }
    }
}
