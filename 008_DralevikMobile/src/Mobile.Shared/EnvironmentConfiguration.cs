using System;

namespace Mobile.Shared
{
    public static class EnvironmentConfiguration
    {
        private const string BACKEND_URL_VARIABLE = "DRALEVIK_BACKEND_URL";
        private const string DEFAULT_WEB_PAGE_DOMAIN = "www.shop-web.example";

        /// <summary>
        /// Host name of the web pages that end the web sign-in flows. When DRALEVIK_BACKEND_URL is
        /// set, the web pages are served by that backend, so its host is used instead.
        /// </summary>
        public static string WebPageDomain
        {
            get
            {
                var backendUrl = Environment.GetEnvironmentVariable(BACKEND_URL_VARIABLE);
                if (!string.IsNullOrWhiteSpace(backendUrl)
                    && Uri.TryCreate(backendUrl.Trim(), UriKind.Absolute, out var backendUri))
                {
                    return backendUri.Host;
                }

                return DEFAULT_WEB_PAGE_DOMAIN;
            }
        }
    }
}
