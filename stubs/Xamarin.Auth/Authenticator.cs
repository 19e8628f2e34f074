// Stand-in for Xamarin.Auth: the base of the authenticators. It reports one result only: the first of
// success or cancel raises Completed; later ones are ignored.
using System;

namespace Xamarin.Auth
{
    public abstract class Authenticator
    {
        public event EventHandler<AuthenticatorCompletedEventArgs> Completed;

        public event EventHandler<AuthenticatorErrorEventArgs> Error;

        public bool HasCompleted { get; private set; }

        public void OnSucceeded(Account account)
        {
            if (HasCompleted)
            {
                return;
            }

            HasCompleted = true;
            // Raised synchronously on the calling thread here; Xamarin.Auth queues Completed onto
            // the UI thread.
            Completed?.Invoke(this, new AuthenticatorCompletedEventArgs(account));
        }

        public void OnCancelled()
        {
            if (HasCompleted)
            {
                return;
            }

            HasCompleted = true;
            Completed?.Invoke(this, new AuthenticatorCompletedEventArgs(null));
        }

        public void OnError(Exception exception)
        {
            Error?.Invoke(this, new AuthenticatorErrorEventArgs(exception));
        }
    }

    public class AuthenticatorCompletedEventArgs : EventArgs
    {
        public AuthenticatorCompletedEventArgs(Account account)
        {
            Account = account;
        }

        public bool IsAuthenticated => Account != null;

        public Account Account { get; }
    }

    public class AuthenticatorErrorEventArgs : EventArgs
    {
        public AuthenticatorErrorEventArgs(Exception exception)
        {
            Exception = exception;
            Message = exception?.Message;
        }

        public string Message { get; }

        public Exception Exception { get; }
    }
}
