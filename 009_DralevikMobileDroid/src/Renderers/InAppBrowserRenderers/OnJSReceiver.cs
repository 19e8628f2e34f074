/*
 * Receives a JavaScript evaluation result from WebView through IValueCallback and exposes it as a
 * Task<string> that completes only once. Embedded JSON objects are unquoted, empty or "null"
 * results become null, and an exception also completes the task with null.
 */
using Android.Runtime;
using Android.Webkit;
using Java.Lang;
using System;
using System.Threading.Tasks;

namespace Dralevik.Mobile.Droid.Renderers.InAppBrowserRenderers
{
    public class OnJSReceiver : Java.Lang.Object, IValueCallback
    {
        #region Fields

        private TaskCompletionSource<string> _tcsResult;

        #endregion

        #region Properties

        public Task<string> Result
        {
            get { return _tcsResult.Task; }
        }

        #endregion

        #region Constructors

         public OnJSReceiver() : base()
        {
            _tcsResult = new TaskCompletionSource<string>();
        }

        #endregion

        #region Methods

        public void OnReceiveValue(Java.Lang.Object value)
        {
            try
            {
                // Example: "{\"a\":1}" with its outer quotes loses its backslashes and the quotes
                // around the braces, becoming {"a":1}.
                var result = value?.ToString()?.Replace("\\", string.Empty).Replace("\"{", "{").Replace("}\"", "}");
                // TrySetResult ignores any later values, so the first callback decides the result.
                _tcsResult.TrySetResult(string.IsNullOrEmpty(result) || result == "null" ? null : result);
            }
            catch
            {
                OnReciveFinished();
            }
        }

        void OnReciveFinished()
        {
            _tcsResult.TrySetResult(null);
        }

        #endregion
    }
}
