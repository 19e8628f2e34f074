// Stand-in for Xamarin.Facebook.Login: logging in opens Facebook's login activity, which answers with
// the account a test handed over through SignInWith, else cancelled, as when the user backs out.
using System.Collections.Concurrent;
using System.Collections.Generic;
using Android.App;
using Android.Content;

namespace Xamarin.Facebook.Login
{
    public class LoginResult : Java.Lang.Object
    {
        public LoginResult(AccessToken accessToken, ICollection<string> recentlyGrantedPermissions)
        {
            AccessToken = accessToken;
            RecentlyGrantedPermissions = recentlyGrantedPermissions;
        }

        public AccessToken AccessToken { get; }

        public ICollection<string> RecentlyGrantedPermissions { get; }
    }

    public class LoginManager : Java.Lang.Object
    {
        private const string LoginActivity = "com.facebook.FacebookActivity";
        private const string TokenExtra = "com.facebook.LoginFragment:Result";

        private static readonly ConcurrentQueue<AccessToken> _accounts = new ConcurrentQueue<AccessToken>();
        private static readonly Dictionary<string, AccessToken> _pending = new Dictionary<string, AccessToken>();

        private IEnumerable<string> _permissions = new string[0];

        private LoginManager()
        {
            new Instrumentation().AddMonitor(new LoginActivityMonitor());
        }

        public static LoginManager Instance { get; } = new LoginManager();

        /// <summary>The account the user logs in with next.</summary>
        public static void SignInWith(AccessToken account) => _accounts.Enqueue(account);

        public void RegisterCallback(ICallbackManager callbackManager, IFacebookCallback callback)
        {
            ((CallbackManagerImpl)callbackManager).RegisterCallback(CallbackManagerImpl.RequestCodeOffset.Login, (resultCode, data) =>
            {
                var key = data?.GetStringExtra(TokenExtra);
                AccessToken token = null;
                lock (_pending)
                {
                    if (key != null && _pending.TryGetValue(key, out token))
                    {
                        _pending.Remove(key);
                    }
                }

                if (resultCode == (int)Android.App.Result.Ok && token != null)
                {
                    AccessToken.CurrentAccessToken = token;
                    // Every permission asked for is reported as granted here; the SDK reports what
                    // the login actually granted and lists the rest as declined.
                    callback.OnSuccess(new LoginResult(token, new List<string>(_permissions)));
                }
                else
                {
                    callback.OnCancel();
                }

                return true;
            });
        }

        public void LogInWithReadPermissions(Activity activity, ICollection<string> permissions)
        {
            // Any permissions are accepted here; the SDK throws FacebookException when a publish
            // or manage permission is passed to a read login.
            _permissions = permissions;
            var intent = new Intent().SetComponent(new ComponentName(activity.PackageName, LoginActivity));
            activity.StartActivityForResult(intent, CallbackManagerImpl.RequestCodeOffset.Login);
        }

        public void LogOut() => AccessToken.CurrentAccessToken = null;

        private sealed class LoginActivityMonitor : Instrumentation.ActivityMonitor
        {
            public LoginActivityMonitor() : base(LoginActivity, null, false)
            {
            }

            public override Instrumentation.ActivityResult OnStartActivity(Intent intent)
            {
                if (!_accounts.TryDequeue(out var account))
                {
                    return new Instrumentation.ActivityResult(Android.App.Result.Canceled, null);
                }

                var key = System.Guid.NewGuid().ToString("N");
                lock (_pending)
                {
                    _pending[key] = account;
                }

                return new Instrumentation.ActivityResult(Android.App.Result.Ok, new Intent().PutExtra(TokenExtra, key));
            }
        }
    }
}
