/*
 * Signs in with Facebook and turns the result into a SocialUserModel. LoginAsync creates a
 * completion source, logs out any current session and starts the login. The SDK answers through
 * the callback manager, which only gets results when the hosting activity calls OnActivityResult.
 * On success a Graph "me" request fetches the id, names and email, and OnCompleted builds the
 * model. Cancel and empty results complete the task with null; SDK errors complete it with an
 * exception.
 */
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Java.Interop;
using Org.Json;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Exceptions;
using Dralevik.Mobile.Interfaces.SocialAuthenticators;
using Dralevik.Mobile.Models;
using Xamarin.Facebook;
using Xamarin.Facebook.Login;

namespace Dralevik.Mobile.Droid.Platform.SocialAuthenticators
{
    public class FacebookAuthenticator : Java.Lang.Object,
        IFacebookAuthenticator,
        IFacebookCallback,
        GraphRequest.IGraphJSONObjectCallback
    {
        const string ID_FIELD_KEY = "id";
        const string FIRST_NAME_FIELD_KEY = "first_name";
        const string EMAIL_FIELD_KEY = "email";
        const string LAST_NAME_FIELD_KEY = "last_name";
        const string PUBLIC_PROFILE_PERMISSION_KEY = "public_profile";
        const string FIELDS_KEY = "fields";

        /// <summary>
        /// Registered with LoginManager once in the constructor, so this instance receives the
        /// login callbacks it routes.
        /// </summary>
        readonly ICallbackManager _callbackManager;
        /// <summary>
        /// Replaced on every LoginAsync, so the callbacks complete only the most recent call's
        /// task.
        /// </summary>
        TaskCompletionSource<SocialUserModel> _taskCompletionSource;

        public FacebookAuthenticator()
        {
            _callbackManager = CallbackManagerFactory.Create();
            LoginManager.Instance.RegisterCallback(_callbackManager, this);
        }

        public SocialAuthType Type => SocialAuthType.Facebook;

        public Task<SocialUserModel> LoginAsync()
        {
            _taskCompletionSource = new TaskCompletionSource<SocialUserModel>();

            // The previous session's token is cleared before a new login starts.
            if (AccessToken.CurrentAccessToken != null)
            {
                Logout();
            }

            LoginManager.Instance.LogInWithReadPermissions(MainActivity.Instance, new[] { PUBLIC_PROFILE_PERMISSION_KEY, EMAIL_FIELD_KEY });
            return _taskCompletionSource.Task;
        }

        public void Logout()
        {
            LoginManager.Instance.LogOut();
        }

        public void Cancel()
        {
            _taskCompletionSource?.TrySetResult(default);
        }

        public void OnSuccess(Java.Lang.Object result)
        {
            if (result is LoginResult loginResult)
            {
                var extras = new Bundle();
                // Limits the "me" request to the four fields that OnCompleted reads.
                extras.PutString(FIELDS_KEY, $"{ID_FIELD_KEY}, {FIRST_NAME_FIELD_KEY}, {EMAIL_FIELD_KEY}, {LAST_NAME_FIELD_KEY}");
                var request = GraphRequest.NewMeRequest(loginResult.AccessToken, this);
                request.Parameters = extras;
                // Runs in the background and answers through OnCompleted on this object; the task
                // stays pending until then.
                request.ExecuteAsync();
            }
        }

        public void OnCancel()
        {
            _taskCompletionSource?.TrySetResult(default);
        }

        public void OnError(FacebookException error)
        {
            if (AccessToken.CurrentAccessToken != null)
            {
                Logout();
            }

            // Any token is cleared first, then the task faults with a SocialAuthException carrying
            // the SDK's message.
            _taskCompletionSource?.TrySetException(new SocialAuthException(error.LocalizedMessage));
        }

        public void OnCompleted(JSONObject jsonObject, GraphResponse graphResponse)
        {
            // The pattern fails only for null, so a Graph response without an object completes the
            // task with null.
            if (jsonObject is JSONObject)
            {
                // Fields missing from the response stay empty strings rather than null.
                var id = string.Empty;
                var firstName = string.Empty;
                var lastName = string.Empty;
                var email = string.Empty;

                if (jsonObject.Has(ID_FIELD_KEY))
                {
                    id = jsonObject.GetString(ID_FIELD_KEY);
                }

                if (jsonObject.Has(FIRST_NAME_FIELD_KEY))
                {
                    firstName = jsonObject.GetString(FIRST_NAME_FIELD_KEY);
                }

                if (jsonObject.Has(LAST_NAME_FIELD_KEY))
                {
                    lastName = jsonObject.GetString(LAST_NAME_FIELD_KEY);
                }

                if (jsonObject.Has(EMAIL_FIELD_KEY))
                {
                    email = jsonObject.GetString(EMAIL_FIELD_KEY);
                }

                // The token is read from AccessToken.CurrentAccessToken, not from the login
                // result, and the raw JSON is kept in SocialDataResponse.
                var result = new SocialUserModel(id, AccessToken.CurrentAccessToken.Token, firstName, lastName, email)
                {
                    SocialDataResponse = jsonObject.ToString()
                };

                _taskCompletionSource?.TrySetResult(result);
                return;
            }

            _taskCompletionSource?.TrySetResult(default);
        }

        public void OnActivityResult(int requestCode, int resultCode, Intent data)
        {
            // The hosting activity must pass its results here; without this the SDK never calls
            // OnSuccess, OnCancel or OnError.
            _callbackManager.OnActivityResult(requestCode, resultCode, data);
        }
    }
}
