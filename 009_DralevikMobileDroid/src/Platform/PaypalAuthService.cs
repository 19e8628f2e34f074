/*
 * Starts a PayPal OAuth login through the Xamarin.Auth presenter and raises Completed with the
 * authorization "code" property of the account, or with null when the user isn't authenticated.
 */
using Dralevik.Mobile.Interfaces.Platform;
using Dralevik.Mobile.WebClients.OAuth;
using System;
using Xamarin.Auth;
using Xamarin.Auth.Presenters;

namespace Dralevik.Mobile.Droid.Platform
{
    public class PaypalAuthService : IPaypalAuthService
    {
        public event EventHandler<string> Completed;

        public void Login()
        {
            var paypalOAuth = new PayPalOAuth();
            var authPresenter = new OAuthLoginPresenter();
            // The handler is attached before Login starts, so the completion event can't be
            // missed; each call creates a new authenticator.
            paypalOAuth.Completed += PayPalAuthCompleted;
            authPresenter.Login(paypalOAuth);
        }

        private void PayPalAuthCompleted(object sender, AuthenticatorCompletedEventArgs e)
        {
            Completed?.Invoke(this, e.IsAuthenticated ? e.Account?.Properties["code"] : null);
        }
    }
}
