/*
 * Opens PayPal's connect page and completes when the browser reaches the shop wallet host, passing
 * the authorization code on in the account properties. It overrides the base processing only so
 * that a missing code leads to a plain cancellation, with no error raised first.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Auth;

namespace Dralevik.Mobile.WebClients.OAuth
{
    public class PayPalOAuth : ExtendedWebAuthenticator
    {
        protected override string ArgumentKey => CODE_KEY;

        /// <summary>
        /// Only the host of this address is used, so any page on that host triggers processing.
        /// </summary>
        protected override string CallbackHost =>
            new Uri("https://www.shop-web.example/v3/wallet").Host;

        /// <summary>
        /// Public so that callers can read the code from Account.Properties under the same key.
        /// </summary>
        public const string CODE_KEY = "code";

        private const string LIST_OF_SCOPES = "openid profile email https://uri.paypal.com/services/paypalattributes";

        public override Task<Uri> GetInitialUrlAsync(
            Dictionary<string, string> custom_query_parameters = null)
        {
            // The redirect URI is percent-encoded so that its colon and slashes stay inside the
            // parameter value; custom_query_parameters is not used.
            var url = new Uri(
                $"https://www.paypal.com/connect?flowEntry=static&client_id={"YOUR_PAYPAL_CLIENT_ID"}&scope={LIST_OF_SCOPES}&redirect_uri={Uri.EscapeDataString("https://www.shop-web.example/v3/wallet")}&fullPage=true");

            // The URL is built synchronously and returned as an already completed task.
            return Task.FromResult(url);
        }

        protected override void ProcessOAuthUrlParameters(Uri url)
        {
            var argumentValue = System.Web.HttpUtility
                .ParseQueryString(url.Query)
                .Get(ArgumentKey);

            if (!string.IsNullOrEmpty(argumentValue))
            {
                var dictionary = new Dictionary<string, string>
                {
                    { ArgumentKey, argumentValue }
                };

                OnSucceeded(new Account(string.Empty, dictionary));
            }
            else
            {
                // Unlike the base class, OnError is not called, so subscribers see only a
                // cancellation.
                OnCancelled();
            }
        }
    }
}
