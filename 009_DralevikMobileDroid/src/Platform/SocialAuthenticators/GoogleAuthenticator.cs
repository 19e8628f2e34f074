/*
 * Signs in with Google and converts the signed-in account into a SocialUserModel. The constructor
 * builds a client that requests the profile scope and email. LoginAsync starts the sign-in
 * activity with request code 1, and the hosting activity must pass the result to OnActivityResult,
 * which completes the task. ToStringGoogleModel formats the account's fields into the text stored
 * in SocialDataResponse.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.Content;
using Android.Gms.Auth.Api.SignIn;
using Java.Interop;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Interfaces.SocialAuthenticators;
using Dralevik.Mobile.Models;
using Dralevik.Mobile.Services;
using System.Text;

namespace Dralevik.Mobile.Droid.Platform.SocialAuthenticators
{
    public class GoogleAuthenticator : Java.Lang.Object, IGoogleAuthenticator
    {
        readonly GoogleSignInClient _googleApiClient;
        /// <summary>
        /// Replaced on every LoginAsync, so only the most recent task is completed.
        /// </summary>
        TaskCompletionSource<SocialUserModel> _taskCompletionSource;

        public GoogleAuthenticator()
        {
            var gso = new GoogleSignInOptions
                       .Builder(GoogleSignInOptions.DefaultSignIn)
                       .RequestScopes(new Android.Gms.Common.Apis.Scope("profile"))
                       .RequestEmail()
                       .Build();

            _googleApiClient = GoogleSignIn.GetClient(MainActivity.Instance.ApplicationContext, gso);
        }

        public SocialAuthType Type => SocialAuthType.Google;

        public Task<SocialUserModel> LoginAsync()
        {
            _taskCompletionSource = new TaskCompletionSource<SocialUserModel>();
            var signInIntent = _googleApiClient.SignInIntent;
            // Request code 1 must match the check in OnActivityResult; results with any other code
            // are ignored.
            MainActivity.Instance.StartActivityForResult(signInIntent, 1);

            return _taskCompletionSource.Task;
        }

        public void Logout()
        {
            _googleApiClient.Dispose();
        }

        public void Cancel()
        {
            _taskCompletionSource?.TrySetResult(default);
        }

        /// <summary>
        /// async void, so the caller can't await it; the task completes only after
        /// GetSignedInAccountFromIntentAsync returns.
        /// </summary>
        public async void OnActivityResult(int requestCode, int resultCode, Intent data)
        {
            if (requestCode == 1)
            {
                try
                {
                    // When the intent carries a failed or cancelled sign-in, the await throws, and
                    // the catch below tracks the exception and completes the task with null.
                    var signedInAccount = await GoogleSignIn.GetSignedInAccountFromIntentAsync(data);
                    // Only a null account fails this check, and it completes the task with null.
                    if (signedInAccount is GoogleSignInAccount)
                    {
                        // Unlike the Facebook result, this model also receives the display name as
                        // a sixth argument.
                        var user = new SocialUserModel(
                            signedInAccount.Id,
                            signedInAccount.IdToken,
                            signedInAccount.GivenName,
                            signedInAccount.FamilyName,
                            signedInAccount.Email,
                            signedInAccount.DisplayName)
                        {
                            SocialDataResponse = signedInAccount?.ToStringGoogleModel()
                        };

                        _taskCompletionSource?.TrySetResult(user);

                        return;
                    }

                    _taskCompletionSource?.TrySetResult(default);
                }
                catch (Java.Lang.Exception ex)
                {
                    AnalyticsService.TrackException(ex, nameof(OnActivityResult));
                    _taskCompletionSource?.TrySetResult(default);
                }
            }
        }
    }

    /// <summary>
    /// Formats a signed-in account as readable key/value text for SocialDataResponse.
    /// </summary>
    public static class GoogleSignInModelsExtension
    {
        public static string ToStringGoogleModel(this GoogleSignInAccount model)
        {
            var builder = new StringBuilder();
            try
            {
                // AppendLine adds a line break after the explicit "\n", so entries are separated
                // by a blank line. For example, an Email of x gives "Email\t=x;" followed by two
                // line breaks.
                builder.AppendLine($"ServerAuthCode\t={model?.ServerAuthCode};\n");
                builder.AppendLine($"Email\t={model?.Email};\n");
                builder.AppendLine($"FamilyName\t={model?.FamilyName};\n");
                builder.AppendLine($"GivenName\t={model?.GivenName};\n");
                builder.AppendLine($"Id\t={model?.Id};\n");
                builder.AppendLine($"IdToken\t={model?.IdToken};\n");
                builder.AppendLine($"PhotoUrl\t={model?.PhotoUrl};\n");
                // GrantedScopes is formatted through its own ToString and placed in a one-element
                // array, so the join returns that single string. Null scopes leave nothing after
                // "= ".
                var scopes = model?.GrantedScopes == null
                    ? null
                    : string.Join(", ", new string[] { $"{model?.GrantedScopes}" ?? string.Empty });

                builder.AppendLine("GrantedScopes\t= " + scopes + ";\n");
            }
            catch (Java.Lang.Exception ex)
            {
                // If a getter throws, the exception is tracked and the lines added so far are
                // still returned.
                var parameters = new Dictionary<string, string>
                {
                    { "Message", "Can't parse ToStringGoogleModel" }
                };
                AnalyticsService.TrackException(ex, nameof(ToStringGoogleModel), parameters);
            }

            return builder.ToString();
        }
    }
}
