// Stand-in for Xamarin.Auth.Presenters: there is no browser here. Login asks a web authenticator for its
// first page, then takes the page that a test handed over with SignInWith (the page the flow reaches once
// the user has signed in, carrying the account's values) and loads it into the authenticator. Without
// such a page, or when the page does not complete the flow, the sign-in reports cancelled.
using System;
using System.Collections.Concurrent;
using System.Threading.Tasks;

namespace Xamarin.Auth.Presenters
{
    public class OAuthLoginPresenter
    {
        private static readonly ConcurrentQueue<Uri> SignedInPages = new ConcurrentQueue<Uri>();

        /// <summary>
        /// Hands over the page that the next sign-in reaches after the user signed in.
        /// </summary>
        public static void SignInWith(Uri signedInPage)
        {
            SignedInPages.Enqueue(signedInPage ?? throw new ArgumentNullException(nameof(signedInPage)));
        }

        public void Login(Authenticator authenticator)
        {
            _ = LoginAsync(authenticator);
        }

        private static async Task LoginAsync(Authenticator authenticator)
        {
            try
            {
                if (authenticator is WebAuthenticator webAuthenticator && SignedInPages.TryDequeue(out Uri signedInPage))
                {
                    Uri initialUrl = await webAuthenticator.GetInitialUrlAsync();
                    webAuthenticator.OnPageLoading(initialUrl);
                    webAuthenticator.OnPageLoaded(initialUrl);

                    webAuthenticator.OnPageLoading(signedInPage);
                    webAuthenticator.OnPageLoaded(signedInPage);
                }
            }
            catch (Exception exception)
            {
                authenticator.OnError(exception);
            }

            authenticator.OnCancelled();
        }
    }
}
