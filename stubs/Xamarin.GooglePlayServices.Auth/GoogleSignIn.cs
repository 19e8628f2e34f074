// Stand-in for Xamarin.GooglePlayServices.Auth: Google sign-in. The sign-in intent opens Google's
// sign-in activity, which answers the activity that started it: with the account a test handed over
// through SignInWith (the user picked it), else cancelled (status 12501), as when the user backs out.
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Gms.Common.Apis;

namespace Android.Gms.Auth.Api.SignIn
{
    public class GoogleSignInAccount : Java.Lang.Object, IParcelable
    {
        public GoogleSignInAccount(string id, string idToken, string givenName, string familyName, string email, string displayName)
        {
            Id = id;
            IdToken = idToken;
            GivenName = givenName;
            FamilyName = familyName;
            Email = email;
            DisplayName = displayName;
        }

        public string Id { get; }

        public string IdToken { get; }

        public string GivenName { get; }

        public string FamilyName { get; }

        public string Email { get; }

        public string DisplayName { get; }

        public string ServerAuthCode { get; set; }

        public Android.Net.Uri PhotoUrl { get; set; }

        public ICollection<Scope> GrantedScopes { get; internal set; }
    }

    public class GoogleSignInOptions : Java.Lang.Object
    {
        public static GoogleSignInOptions DefaultSignIn { get; } = new GoogleSignInOptions(new List<Scope> { new Scope("openid") }, false);

        private GoogleSignInOptions(ICollection<Scope> scopes, bool requestEmail)
        {
            Scopes = scopes;
            RequestsEmail = requestEmail;
        }

        public ICollection<Scope> Scopes { get; }

        public bool RequestsEmail { get; }

        public class Builder : Java.Lang.Object
        {
            private readonly List<Scope> _scopes;
            private bool _requestEmail;

            public Builder(GoogleSignInOptions options)
            {
                _scopes = new List<Scope>(options.Scopes);
                _requestEmail = options.RequestsEmail;
            }

            public Builder RequestScopes(Scope scope, params Scope[] scopes)
            {
                _scopes.Add(scope);
                _scopes.AddRange(scopes);
                return this;
            }

            public Builder RequestEmail()
            {
                _requestEmail = true;
                return this;
            }

            public GoogleSignInOptions Build() => new GoogleSignInOptions(_scopes, _requestEmail);
        }
    }

    public class GoogleSignInClient : Java.Lang.Object
    {
        internal GoogleSignInClient(GoogleSignInOptions options)
        {
            Options = options;
        }

        public GoogleSignInOptions Options { get; }

        public Intent SignInIntent => new Intent("com.google.android.gms.auth.GOOGLE_SIGN_IN").SetComponent(new ComponentName("com.google.android.gms", GoogleSignIn.SignInActivity));
    }

    public static class GoogleSignIn
    {
        internal const string SignInActivity = "com.google.android.gms.auth.api.signin.internal.SignInHubActivity";
        private const string AccountExtra = "googleSignInAccount";
        private const int SignInCancelled = 12501;

        private static readonly ConcurrentQueue<GoogleSignInAccount> _accounts = new ConcurrentQueue<GoogleSignInAccount>();

        static GoogleSignIn()
        {
            new Instrumentation().AddMonitor(new SignInActivityMonitor());
        }

        /// <summary>The account the user picks in the next sign-in.</summary>
        public static void SignInWith(GoogleSignInAccount account) => _accounts.Enqueue(account);

        /// <summary>
        /// The context is ignored in this stub, while the Play services client is bound to it.
        /// </summary>
        public static GoogleSignInClient GetClient(Context context, GoogleSignInOptions options) => new GoogleSignInClient(options);

        public static Task<GoogleSignInAccount> GetSignedInAccountFromIntentAsync(Intent data)
        {
            // Any intent without the account extra, null included, fails as cancelled (12501) in
            // this stub, whereas Play services fails with the status the sign-in activity sent
            // back.
            var account = data?.Extras?.GetParcelable(AccountExtra) as GoogleSignInAccount;
            return account != null
                ? Task.FromResult(account)
                : Task.FromException<GoogleSignInAccount>(new ApiException(SignInCancelled, "Sign in action cancelled"));
        }

        private sealed class SignInActivityMonitor : Instrumentation.ActivityMonitor
        {
            public SignInActivityMonitor() : base(SignInActivity, null, false)
            {
            }

            public override Instrumentation.ActivityResult OnStartActivity(Intent intent)
            {
                if (_accounts.TryDequeue(out var account))
                {
                    return new Instrumentation.ActivityResult(Android.App.Result.Ok, new Intent().PutExtra(AccountExtra, account));
                }

                return new Instrumentation.ActivityResult(Android.App.Result.Canceled, null);
            }
        }
    }
}
