/*
 * Password reset body in snake_case JSON: email, new password, its confirmation and the reset
 * token. Nothing here checks that the two password fields match.
 */
using Newtonsoft.Json;

namespace Dralevik.Mobile.Models.RequestModels.Authorization
{
    public class ResetPasswordRequestModel
    {
        [JsonProperty("email")]
        public string Email { get; set; }

        [JsonProperty("password")]
        public string Password { get; set; }

        [JsonProperty("password_confirmation")]
        public string PasswordConfirmation { get; set; }

        [JsonProperty("reset_password_token")]
        public string ResetPasswordToken { get; set; }
    }
}
