/*
 * Starts Sign in with Apple as an authorization-code flow with a form_post response. It completes
 * when navigation reaches the configured web page domain, and the base class extracts the code.
 */
using Mobile.Shared;
using Dralevik.Mobile.Helpers;
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Threading.Tasks;

namespace Dralevik.Mobile.WebClients.OAuth
{
    public class SIWAOAuth : ExtendedWebAuthenticator
    {
        protected override string ArgumentKey => CODE_KEY;

        /// <summary>
        /// Read from the environment configuration, so the callback host changes with the
        /// environment.
        /// </summary>
        protected override string CallbackHost => EnvironmentConfiguration.WebPageDomain;

        public const string CODE_KEY = "code";

        /// <summary>
        /// {0} takes the escaped redirect URI and {1} the nonce hash; the scope's space is already
        /// encoded as %20.
        /// </summary>
        private const string SIWA_URL_TEMPLATE = "https://appleid.apple.com/auth/authorize?client_id=YOUR_APPLE_SERVICE_ID&redirect_uri={0}&response_type=code&scope=email%20name&response_mode=form_post&nonce={1}";

        public override Task<Uri> GetInitialUrlAsync(Dictionary<string, string> custom_query_parameters = null)
        {
            // A new nonce is made on each call, and only its SHA-256 hash goes into the URL.
            var nonce = CryptoHelper.GenerateNonce(32);
            var hash = CryptoHelper.GetHash<SHA256>(nonce);

            var url = new Uri(string.Format(SIWA_URL_TEMPLATE, Uri.EscapeDataString("https://www.shop-web.example/api/v2/sessions/apple_login"), hash));
            return Task.FromResult(url);
        }
    }
}
