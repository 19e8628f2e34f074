// Stand-in for Xamarin.Facebook.Core: access tokens, the callback manager that hands activity results
// to the registered login callback, and Graph requests. With no Facebook server, the "me" request
// answers from the profile handed over with the signed-in account.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Org.Json;

namespace Xamarin.Facebook
{
    public class AccessToken : Java.Lang.Object
    {
        public AccessToken(string token, string userId, IDictionary<string, string> profile)
        {
            Token = token;
            UserId = userId;
            Profile = new Dictionary<string, string>(profile ?? new Dictionary<string, string>());
        }

        /// <summary>
        /// Only held in memory here; the Facebook SDK also caches the current token so it survives
        /// a restart.
        /// </summary>
        public static AccessToken CurrentAccessToken { get; set; }

        public string Token { get; }

        public string UserId { get; }

        internal IDictionary<string, string> Profile { get; }
    }

    public class FacebookException : Java.Lang.RuntimeException
    {
        public FacebookException(string message) : base(message)
        {
        }
    }

    public interface IFacebookCallback : IJavaObject
    {
        void OnCancel();

        void OnError(FacebookException error);

        void OnSuccess(Java.Lang.Object result);
    }

    public interface ICallbackManager : IJavaObject
    {
        bool OnActivityResult(int requestCode, int resultCode, Intent data);
    }

    public static class CallbackManagerFactory
    {
        public static ICallbackManager Create() => new CallbackManagerImpl();
    }

    /// <summary>Routes an activity result to the callback registered for its request code.</summary>
    public sealed class CallbackManagerImpl : Java.Lang.Object, ICallbackManager
    {
        private readonly Dictionary<int, Func<int, Intent, bool>> _callbacks = new Dictionary<int, Func<int, Intent, bool>>();

        public void RegisterCallback(int requestCode, Func<int, Intent, bool> callback) => _callbacks[requestCode] = callback;

        public bool OnActivityResult(int requestCode, int resultCode, Intent data)
        {
            return _callbacks.TryGetValue(requestCode, out var callback) && callback(resultCode, data);
        }

        public static class RequestCodeOffset
        {
            public const int Login = 64206;
        }
    }

    public class GraphResponse : Java.Lang.Object
    {
        internal GraphResponse(JSONObject jsonObject)
        {
            JSONObject = jsonObject;
        }

        public JSONObject JSONObject { get; }
    }

    public class GraphRequest : Java.Lang.Object
    {
        private readonly AccessToken _accessToken;
        private readonly IGraphJSONObjectCallback _callback;

        private GraphRequest(AccessToken accessToken, IGraphJSONObjectCallback callback)
        {
            _accessToken = accessToken;
            _callback = callback;
        }

        public Bundle Parameters { get; set; }

        public static GraphRequest NewMeRequest(AccessToken accessToken, IGraphJSONObjectCallback callback) => new GraphRequest(accessToken, callback);

        /// <summary>Answers "me" with the requested fields of the account's profile (all when none are named), on the main thread.</summary>
        public void ExecuteAsync()
        {
            var fields = Parameters?.GetString("fields")?.Split(new[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries);
            var me = new Newtonsoft.Json.Linq.JObject();
            foreach (var field in _accessToken.Profile)
            {
                if (fields == null || Array.IndexOf(fields, field.Key) >= 0)
                {
                    me[field.Key] = field.Value;
                }
            }

            me["id"] = _accessToken.UserId;
            var json = new JSONObject(me.ToString());
            // Posted to the main looper with no server call; the SDK's ExecuteAsync instead
            // returns a GraphRequestAsyncTask and can report a server error in the response.
            new Handler(Looper.MainLooper).Post(() => _callback.OnCompleted(json, new GraphResponse(json)));
        }

        public interface IGraphJSONObjectCallback : IJavaObject
        {
            void OnCompleted(JSONObject @object, GraphResponse response);
        }
    }
}
