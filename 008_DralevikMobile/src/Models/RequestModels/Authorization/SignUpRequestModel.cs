/*
 * Sign-up fields as plain strings, including a separate password confirmation; Gender is free
 * text, not an enum.
 */
namespace Dralevik.Mobile.Models.RequestModels.Authorization
{
    public class SignUpRequestModel
    {
        public string Email { get; set; }

        public string Password { get; set; }

        public string PasswordConfirmation { get; set; }

        public string Name { get; set; }

        public string Gender { get; set; }
    }
}
