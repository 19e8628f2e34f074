// Stand-in for Xamarin.Auth: an authenticator driven by the pages of a sign-in web flow. The presenter
// calls OnPageLoading and then OnPageLoaded for each page the flow reaches.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Xamarin.Auth
{
    public abstract class WebAuthenticator : Authenticator
    {
        public abstract Task<Uri> GetInitialUrlAsync(Dictionary<string, string> custom_query_parameters = null);

        public Uri CurrentUrl { get; private set; }

        public virtual void OnPageLoading(Uri url)
        {
            CurrentUrl = url;
        }

        public abstract void OnPageLoaded(Uri url);
    }
}
