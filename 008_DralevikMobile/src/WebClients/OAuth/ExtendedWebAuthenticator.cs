/*
 * Watches the embedded browser's navigation for the first URL whose host matches CallbackHost,
 * then reads the ArgumentKey query value from it and reports success, or an error followed by
 * cancellation. Both the loading and loaded hooks run the same check, and a shared flag makes sure
 * only one of them processes the callback. Subclasses supply the key and the host.
 */
using System;
using Xamarin.Auth;

namespace Dralevik.Mobile.WebClients.OAuth
{
    public abstract class ExtendedWebAuthenticator : WebAuthenticator
    {
        /// <summary>
        /// Set once a callback URL has been handled and never reset, so each instance processes at
        /// most one callback.
        /// </summary>
        private bool _isCompleted;

        protected abstract string ArgumentKey { get; }

        protected abstract string CallbackHost { get; }

        public override void OnPageLoaded(Uri url)
        {
            // string.Equals is ordinal and case-sensitive here, and only the host is compared, so
            // any path or query on that host matches.
            if (!_isCompleted && url.Host.Equals(CallbackHost))
            {
                _isCompleted = true;

                ProcessOAuthUrlParameters(url);
            }
        }

        public override void OnPageLoading(Uri url)
        {
            base.OnPageLoading(url);

            if (!_isCompleted && url.Host.Equals(CallbackHost))
            {
                _isCompleted = true;

                ProcessOAuthUrlParameters(url);
            }
        }

        protected virtual void ProcessOAuthUrlParameters(Uri url)
        {
            var argumentValue = System.Web.HttpUtility
                .ParseQueryString(url.Query)
                .Get(ArgumentKey);

            // For "?code=abc" the account gets properties {code: abc}; for "?error=x" Get returns
            // null and this branch is skipped.
            if (!string.IsNullOrEmpty(argumentValue))
            {
                var dictionary = new System.Collections.Generic.Dictionary<string, string>
                {
                    { ArgumentKey, argumentValue }
                };

                // The username is empty, so the argument in Properties is the only data passed on.
                OnSucceeded(new Account(string.Empty, dictionary));
            }
            else
            {
                OnError(new Exception($"{ArgumentKey} value is empty"));
                OnCancelled();
            }
        }
    }
}
